/*
 * Names one kind of work in a road event, with an optional architectural-change flag that is
 * omitted from JSON when null.
 */
using Newtonsoft.Json;
using ProtoBuf;
using BelteDex.JamLogic.Model.WZDx.Enum;

namespace BelteDex.JamLogic.Model.WZDx.v31;

[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class TypeOfWork
{
    [JsonProperty(PropertyName = "type_name")]
    public WorkTypeName TypeName { get; set; }

    [JsonProperty(PropertyName = "is_architectural_change", NullValueHandling = NullValueHandling.Ignore)]
    public bool? IsArchitecturalChange { get; set; }
}

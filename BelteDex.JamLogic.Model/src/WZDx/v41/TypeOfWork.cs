/*
 * Names one kind of work in a work zone and, optionally, whether it is an architectural change.
 * The flag is omitted when null.
 */
using Newtonsoft.Json;
using BelteDex.JamLogic.Model.WZDx.Enum;
using ProtoBuf;

namespace BelteDex.JamLogic.Model.WZDx.v41
{
  [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class TypeOfWork
    {
        [JsonProperty(PropertyName = "type_name")]
        public WorkTypeName TypeName { get; set; }

        [JsonProperty(PropertyName = "is_architectural_change", NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsArchitecturalChange { get; set; }
    }
}

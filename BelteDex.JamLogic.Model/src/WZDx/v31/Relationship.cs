/*
 * Links a road event to others through lists of string identifiers in four roles: first, next,
 * parents and children. Any list left null is omitted from the JSON output.
 */
using Newtonsoft.Json;
using ProtoBuf;

namespace BelteDex.JamLogic.Model.WZDx.v31;

[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class Relationship
{
    [JsonProperty(PropertyName = "first", NullValueHandling = NullValueHandling.Ignore)]
    public List<string> First { get; set; }

    [JsonProperty(PropertyName = "next", NullValueHandling = NullValueHandling.Ignore)]
    public List<string> Next { get; set; }

    [JsonProperty(PropertyName = "parents", NullValueHandling = NullValueHandling.Ignore)]
    public List<string> Parents { get; set; }

    [JsonProperty(PropertyName = "children", NullValueHandling = NullValueHandling.Ignore)]
    public List<string> Children { get; set; }
}

/*
 * Holds a road event geometry as a type tag plus a list of positions, each a list of numbers, for
 * JSON and protobuf.
 */
using Newtonsoft.Json;
using ProtoBuf;
using BelteDex.JamLogic.Model.WZDx.Enum;

namespace BelteDex.JamLogic.Model.WZDx.v31;

[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class Geometry
{
    [JsonProperty(PropertyName = "type")]
    public GeometryType Type { get; set; }

    [JsonProperty(PropertyName = "coordinates")]
    public List<List<double>> Coordinates { get; set; }
}

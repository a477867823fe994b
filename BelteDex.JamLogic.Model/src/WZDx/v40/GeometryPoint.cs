/*
 * Point geometry whose type is fixed to Point, with Coordinates holding one flat position instead
 * of a list of positions.
 */
using Newtonsoft.Json;
using ProtoBuf;
using BelteDex.JamLogic.Model.WZDx.Enum;

namespace BelteDex.JamLogic.Model.WZDx.v40;

[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class GeometryPoint
{
    [JsonProperty(PropertyName = "type")]
    public GeometryType Type { get => GeometryType.Point; }

    [JsonProperty(PropertyName = "coordinates")]
    public List<double> Coordinates { get; set; }
}

/*
 * Wraps one road event as a GeoJSON Feature: an id, the event as its properties, its geometry and
 * an optional bounding box. The type member always emits the literal Feature.
 */
using Newtonsoft.Json;
using ProtoBuf;

namespace BelteDex.JamLogic.Model.WZDx.v31;

[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class RoadEventFeature
{
    [JsonProperty(PropertyName = "id")]
    public string Id { get; set; }

    [JsonProperty(PropertyName = "type")]
    public string Feature => "Feature";

    [JsonProperty(PropertyName = "properties")]
    public RoadEvent RoadEvent { get; set; }

    [JsonProperty(PropertyName = "geometry")]
    public Geometry Geometry { get; set; }

    [JsonProperty(PropertyName = "bbox", NullValueHandling = NullValueHandling.Ignore)]
    public List<double> BoundingBox { get; set; }
}

/*
 * Defines the data model for a field-device feed as a GeoJSON FeatureCollection, serialized both
 * as JSON and as protobuf. Its root reuses FeedInfo from the road-event model and holds
 * FieldDeviceFeature items, whose "properties" payload is typed as object.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using ProtoBuf;

#nullable disable

namespace BelteDex.JamLogic.Model.WZDx.v42;

/// <summary>
/// The features list starts empty through its initializer and is then replaced by the constructor's
/// new list, so either way it serializes as [].
/// </summary>
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class WzdxSwzDeviceFeedRootObject
{
    public WzdxSwzDeviceFeedRootObject()
    {
        Feature = new List<FieldDeviceFeature>();
        FeedInfo    = new FeedInfo();
    }

    [JsonProperty(PropertyName = "feed_info")] 
    public FeedInfo FeedInfo { get; set; }

    [JsonProperty(PropertyName = "type")] public string FeatureCollection => "FeatureCollection";

    [JsonProperty(PropertyName = "features")]
    public List<FieldDeviceFeature> Feature { get; set; } = new();

    [JsonProperty(PropertyName = "bbox", NullValueHandling = NullValueHandling.Ignore)]
    public List<double>? BoundingBox { get; set; }
}

[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class FieldDeviceFeature
{
    [JsonProperty(PropertyName = "id")] public string Id { get; set; }
    [JsonProperty(PropertyName = "type")] public string Feature => "Feature";

    [JsonProperty(PropertyName = "properties")]
    public object Device { get; set; } 

    [JsonProperty(PropertyName = "geometry")]
    public GeometryPoint Geometry { get; set; }
    [JsonProperty(PropertyName = "bbox", NullValueHandling = NullValueHandling.Ignore)]
    public List<double>? BoundingBox { get; set; }
}

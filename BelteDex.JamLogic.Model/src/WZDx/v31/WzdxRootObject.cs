/*
 * Top-level GeoJSON FeatureCollection pairing feed info with features. The constructor creates an
 * empty feature list and a new feed info object, so both stay non-null until replaced.
 */
using Newtonsoft.Json;
using ProtoBuf;

namespace BelteDex.JamLogic.Model.WZDx.v31;

[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class WzdxRootObject
{
    public WzdxRootObject()
    {
        RoadEventFeature = new List<RoadEventFeature>();
        RoadEventFeedInfo = new RoadEventFeedInfo();
    }

    [JsonProperty(PropertyName = "road_event_feed_info")]
    public RoadEventFeedInfo RoadEventFeedInfo { get; set; }

    [JsonProperty(PropertyName = "type")]
    public string FeatureCollection => "FeatureCollection";

    [JsonProperty(PropertyName = "features")]
    public List<RoadEventFeature> RoadEventFeature { get; set; }

}

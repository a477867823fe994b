/*
 * Top-level GeoJSON FeatureCollection for the v4.0 feed, holding the feed metadata and the list of
 * road event features. The type member always reads "FeatureCollection".
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System.Collections.Generic;
using BelteDex.JamLogic.Model.WZDx;
using ProtoBuf;

namespace BelteDex.JamLogic.Model.WZDx.v40
{
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class WzdxRootObject
    {

        /// <summary>
        /// Both the feature list and the feed info start non-null, so a freshly built root
        /// serializes with an empty features array and a metadata block.
        /// </summary>
        public WzdxRootObject()
        {
            RoadEventFeature = new List<RoadEventFeature>();
            RoadEventFeedInfo = new FeedInfo();
        }

        [JsonProperty(PropertyName = "road_event_feed_info")]
        public FeedInfo RoadEventFeedInfo { get; set; }

        [JsonProperty(PropertyName = "type")]
        public string FeatureCollection { get { return "FeatureCollection"; } }

        [JsonProperty(PropertyName = "features")]
        public List<RoadEventFeature> RoadEventFeature { get; set; }

        [JsonProperty(PropertyName = "bbox", NullValueHandling = NullValueHandling.Ignore)]
        public List<double> BoundingBox { get; set; }

    }
}

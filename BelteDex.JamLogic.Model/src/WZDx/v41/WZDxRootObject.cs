/*
 * Forms the top-level GeoJSON FeatureCollection of the feed, holding feed metadata and the list of
 * road event features.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using ProtoBuf;

namespace BelteDex.JamLogic.Model.WZDx.v41
{
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class WzdxRootObject
    {
        /// <summary>
        /// Both members start non-null so callers can add features and fill in feed info directly.
        /// RoadEventFeedInfo is left null and is then written as JSON null.
        /// </summary>
        public WzdxRootObject()
        {
            RoadEventFeature = new List<RoadEventFeature>();
            FeedInfo = new FeedInfo();
        }

        [JsonProperty(PropertyName = "feed_info")]
        public FeedInfo FeedInfo { get; set; }
        [JsonProperty(PropertyName = "road_event_feed_info")]
        public FeedInfo RoadEventFeedInfo { get; set; }

        /// <summary>
        /// This is a constant, so "type" is always "FeatureCollection".
        /// </summary>
        [JsonProperty(PropertyName = "type")]
        public string FeatureCollection { get { return "FeatureCollection"; } }
        [JsonProperty(PropertyName = "features")]
        public List<RoadEventFeature> RoadEventFeature { get; set; }
        
        [JsonProperty(PropertyName = "bbox", NullValueHandling = NullValueHandling.Ignore)]
        public List<double> BoundingBox { get; set; }
    }
}

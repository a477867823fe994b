/*
 * Top-level GeoJSON FeatureCollection for the v4.1 field device feed, holding feed metadata and
 * the device features. The type member always reads "FeatureCollection".
 */
using Newtonsoft.Json;
using ProtoBuf;
using System.Collections.Generic;

namespace BelteDex.JamLogic.Model.WZDx.v41
{
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class WzdxSwzDeviceFeedRootObject
    {
        /// <summary>
        /// Assigns a fresh features list after the property initializer has already run, and
        /// creates the feed info, so both start non-null and empty.
        /// </summary>
        public WzdxSwzDeviceFeedRootObject()
        {
            Feature = new List<FieldDeviceFeature>();
            FeedInfo = new FeedInfo();
        }
     
        [JsonProperty(PropertyName = "feed_info")]
        public FeedInfo FeedInfo { get; set; }

        [JsonProperty(PropertyName = "type")]
        public string FeatureCollection { get { return "FeatureCollection"; } }

        [JsonProperty(PropertyName = "features")]
        public List<FieldDeviceFeature> Feature { get; set; } = new List<FieldDeviceFeature>();

        [JsonProperty(PropertyName = "bbox", NullValueHandling = NullValueHandling.Ignore)]
        public List<double> BoundingBox { get; set; }
    }
}

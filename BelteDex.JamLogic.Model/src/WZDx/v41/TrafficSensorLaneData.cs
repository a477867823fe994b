/*
 * Per-lane figures from a traffic sensor, keyed by lane order and optionally by road event id.
 */
using Newtonsoft.Json;
using ProtoBuf;

namespace BelteDex.JamLogic.Model.WZDx.v41
{
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class TrafficSensorLaneData
    {
        [JsonProperty(PropertyName = "road_event_id", NullValueHandling = NullValueHandling.Ignore)]
        public string RoadEventId { get; set; }

        [JsonProperty(PropertyName = "lane_order")]
        public int LaneOrder { get; set; }

        /// <summary>
        /// These nullable measures carry no per-property null handling, so the serializer's
        /// settings decide whether a missing figure appears as null.
        /// </summary>
        [JsonProperty(PropertyName = "average_speed_kph")]
        public float? AverageSpeedKph { get; set; }

        [JsonProperty(PropertyName = "volume_vph")]
        public float? VolumeVph { get; set; }

        [JsonProperty(PropertyName = "occupancy_percent")]
        public float? OccupancyPercent { get; set; }
    }
}

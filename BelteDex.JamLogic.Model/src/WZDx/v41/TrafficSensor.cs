/*
 * Field device record for a traffic sensor that reports measurements over a collection interval.
 * These are overall average speed, volume and occupancy, and optionally the same figures per lane.
 */
using Newtonsoft.Json;
using ProtoBuf;
using System;
using System.Collections.Generic;

namespace BelteDex.JamLogic.Model.WZDx.v41
{
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class TrafficSensor
    {
        [JsonProperty(PropertyName = "core_details")]
        public FieldDeviceCoreDetails CoreDetails { get; set; }

        /// <summary>
        /// Both interval bounds are stored with UTC kind by their setters, which relabel the value
        /// without shifting it.
        /// </summary>
        private DateTime _collectionIntervalStartDate;

        /// <summary>
        /// DateTime cannot be null, so the Ignore setting never drops this key, and an unset bound
        /// is written as DateTime.MinValue.
        /// </summary>
        [JsonProperty(PropertyName = "collection_interval_start_date", NullValueHandling = NullValueHandling.Ignore)]
        public DateTime CollectionIntervalStartDate
        {
            get => _collectionIntervalStartDate;
            set => _collectionIntervalStartDate = DateTime.SpecifyKind(value, DateTimeKind.Utc);
        }

        private DateTime _collectionIntervalEndDate;

        [JsonProperty(PropertyName = "collection_interval_end_date", NullValueHandling = NullValueHandling.Ignore)]
        public DateTime CollectionIntervalEndDate
        {
            get => _collectionIntervalEndDate;
            set => _collectionIntervalEndDate = DateTime.SpecifyKind(value, DateTimeKind.Utc);
        }

        /// <summary>
        /// Float measures are null when not reported and are then omitted. A value of 0 is written
        /// as a real reading.
        /// </summary>
        [JsonProperty(PropertyName = "average_speed_kph", NullValueHandling = NullValueHandling.Ignore)]
        public float? AverageSpeedKph { get; set; }

        [JsonProperty(PropertyName = "volume_vph", NullValueHandling = NullValueHandling.Ignore)]
        public float? VolumeVph { get; set; }

        [JsonProperty(PropertyName = "occupancy_percent", NullValueHandling = NullValueHandling.Ignore)]
        public float? OccupancyPercent { get; set; }

        [JsonProperty(PropertyName = "lane_data", NullValueHandling = NullValueHandling.Ignore)]
        public List<TrafficSensorLaneData> LaneData { get; set; }
    }
}

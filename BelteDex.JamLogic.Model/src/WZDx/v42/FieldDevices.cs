/*
 * Defines the v42 field device types, each pairing a FieldDeviceCoreDetails block with its own
 * readings. These cover arrow board pattern, camera image, message sign text, beacon state, hybrid
 * sign text, location markers, traffic sensor counts and signal mode. LocationMarker and
 * TrafficSensor hold nested lists of MarkedLocation and TrafficSensorLaneData items, and
 * GeometryPoint supplies a point shape with a fixed type. The Camera and TrafficSensor timestamp
 * setters relabel values as UTC without shifting the clock time.
 */
using System;
using Newtonsoft.Json;
using ProtoBuf;
using System.Collections.Generic;
using BelteDex.JamLogic.Model.WZDx.Enum;

namespace BelteDex.JamLogic.Model.WZDx.v42
{
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class ArrowBoard
    {
        [JsonProperty(PropertyName = "core_details")]
        public FieldDeviceCoreDetails CoreDetails { get; set; }

        [JsonProperty(PropertyName = "pattern")]
        public ArrowBoardPattern Pattern { get; set; }

        /// <summary>
        /// A null value leaves the key out, while true and false are both written.
        /// </summary>
        [JsonProperty(PropertyName = "is_in_transport_position", NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsInTransportPosition { get; set; }
    }

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class Camera
    {
        [JsonProperty(PropertyName = "core_details")]
        public FieldDeviceCoreDetails CoreDetails { get; set; }

        [JsonProperty(PropertyName = "image_url", NullValueHandling = NullValueHandling.Ignore)]
        public string ImageUrl { get; set; }

        private DateTime? _imageTimestamp;
        [JsonProperty(PropertyName = "image_timestamp", NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? ImageTimestamp
        {
            get => _imageTimestamp;
            // Null stays null. Any other value keeps its clock time and gets Kind Utc, so a Local
            // 16:30 becomes 16:30 UTC rather than being converted.
            set => _imageTimestamp = value == null ? null : DateTime.SpecifyKind((DateTime)value, DateTimeKind.Utc);
        }
    }

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class DynamicMessageSign
    {
        [JsonProperty(PropertyName = "core_details")]
        public FieldDeviceCoreDetails CoreDetails { get; set; }

        /// <summary>
        /// No null handling is set, so a sign without a message serializes "message_multi_string":
        /// null.
        /// </summary>
        [JsonProperty(PropertyName = "message_multi_string")]
        public string MessageMultiString { get; set; }

    }

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class FlashingBeacon
    {
        [JsonProperty(PropertyName = "core_details")]
        public FieldDeviceCoreDetails CoreDetails { get; set; }

        [JsonProperty(PropertyName = "function")]
        public FlashingBeaconFunction Function { get; set; }

        [JsonProperty(PropertyName = "is_flashing", NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsFlashing { get; set; }

        [JsonProperty(PropertyName = "sign_text", NullValueHandling = NullValueHandling.Ignore)]
        public string SignText { get; set; }
    }

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class HybridSign
    {
        [JsonProperty(PropertyName = "core_details")]
        public FieldDeviceCoreDetails CoreDetails { get; set; }

        [JsonProperty(PropertyName = "dynamic_message_function")]
        public HybridSignDynamicMessageFunction DynamicMessageFunction { get; set; }

        [JsonProperty(PropertyName = "dynamic_message_text", NullValueHandling = NullValueHandling.Ignore)]
        public string DynamicMessageText { get; set; }

        [JsonProperty(PropertyName = "static_sign_text", NullValueHandling = NullValueHandling.Ignore)]
        public string StaticSignText { get; set; }
    }

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class LocationMarker
    {
        [JsonProperty(PropertyName = "core_details")]
        public FieldDeviceCoreDetails CoreDetails { get; set; }

        /// <summary>
        /// This list is neither initialized nor ignored, so a marker built without locations writes
        /// "marked_locations": null instead of an empty array.
        /// </summary>
        [JsonProperty(PropertyName = "marked_locations")]
        public List<MarkedLocation> MarkedLocations { get; set; }
    }

    /// <summary>
    /// One entry of LocationMarker.MarkedLocations. It has no core details of its own and refers to
    /// a road event only through the optional RoadEventId.
    /// </summary>
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class MarkedLocation
    {
        [JsonProperty(PropertyName = "type")]
        public MarkedLocationTypeV42 Type { get; set; }

        [JsonProperty(PropertyName = "road_event_id", NullValueHandling = NullValueHandling.Ignore)]
        public string RoadEventId { get; set; }

        [JsonProperty(PropertyName = "mutcd_sign_designation", NullValueHandling = NullValueHandling.Ignore)]
        public string MutcdSignDesignation { get; set; }
    }

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class TrafficSensor
    {
        [JsonProperty(PropertyName = "core_details")]
        public FieldDeviceCoreDetails CoreDetails { get; set; }

        private DateTime _collectionIntervalStartDate;
        /// <summary>
        /// A DateTime cannot be null, so NullValueHandling.Ignore never drops this key, and an
        /// unset start is written as default(DateTime).
        /// </summary>
        [JsonProperty(PropertyName = "collection_interval_start_date", NullValueHandling = NullValueHandling.Ignore)]
        public DateTime CollectionIntervalStartDate
        {
            get => _collectionIntervalStartDate;
            // As with ImageTimestamp, the value is relabeled as UTC rather than converted, so
            // Local input keeps its clock time.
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
        /// The three sensor-wide readings are nullable and left out when null, so a sensor can
        /// report only some of them.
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

    /// <summary>
    /// Holds one lane's readings within TrafficSensor.LaneData. LaneOrder ties it to a lane, and
    /// RoadEventId can tie it to a road event.
    /// </summary>
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class TrafficSensorLaneData
    {
        [JsonProperty(PropertyName = "road_event_id", NullValueHandling = NullValueHandling.Ignore)]
        public string RoadEventId { get; set; }

        /// <summary>
        /// This is a plain int, so an unset lane order serializes as 0.
        /// </summary>
        [JsonProperty(PropertyName = "lane_order")]
        public int LaneOrder { get; set; }

        /// <summary>
        /// These are nullable without Ignore, so a missing lane reading is written as null rather
        /// than left out, unlike the sensor-wide values.
        /// </summary>
        [JsonProperty(PropertyName = "average_speed_kph")]
        public float? AverageSpeedKph { get; set; }

        [JsonProperty(PropertyName = "volume_vph")]
        public float? VolumeVph { get; set; }

        [JsonProperty(PropertyName = "occupancy_percent")]
        public float? OccupancyPercent { get; set; }
    }

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class TrafficSignal
    {
        [JsonProperty(PropertyName = "core_details")]
        public FieldDeviceCoreDetails CoreDetails { get; set; }

        [JsonProperty(PropertyName = "mode")]
        public TrafficSignalMode Mode { get; set; }
    }

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class GeometryPoint
    {
        /// <summary>
        /// This is get-only, so every point reports GeometryType.Point and an incoming type value
        /// cannot change it.
        /// </summary>
        [JsonProperty(PropertyName = "type")]
        public GeometryType Type { get { return GeometryType.Point; } }

        [JsonProperty(PropertyName = "coordinates")]
        public List<double> Coordinates { get; set; }
    }
}

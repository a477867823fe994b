/*
 * Holds the fields shared by v42 field devices: device type, source, road direction and names,
 * status, update time and optional hardware details. ArrowBoard, Camera, TrafficSensor and the
 * other device classes nest it as "core_details". Members with NullValueHandling.Ignore drop out
 * of the JSON when null, while device_type, data_source_id, device_status, update_date and
 * has_automatic_location are always written.
 */
using System;
using Newtonsoft.Json;
using ProtoBuf;
using System.Collections.Generic;
using BelteDex.JamLogic.Model.WZDx.Enum;

namespace BelteDex.JamLogic.Model.WZDx.v42
{
    /// <summary>
    /// [Serializable] marks the type for .NET runtime serialization, in addition to the JSON and
    /// protobuf-net contracts.
    /// </summary>
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class FieldDeviceCoreDetails
    {
        [JsonProperty(PropertyName = "device_type")]
        public FieldDeviceTypeV41 DeviceType { get; set; }

        [JsonProperty(PropertyName = "data_source_id")]
        public string DataSourceId { get; set; }
        /// <summary>
        /// Because this is nullable, a device with no known direction leaves "road_direction" out
        /// instead of writing the enum's default.
        /// </summary>
        [JsonProperty(PropertyName = "road_direction", NullValueHandling = NullValueHandling.Ignore)]
        public DirectionV42? RoadDirection { get; set; }

        [JsonProperty(PropertyName = "road_names", NullValueHandling = NullValueHandling.Ignore)]
        public List<string> RoadNames { get; set; }

        [JsonProperty(PropertyName = "device_status")]
        public FieldDeviceStatus DeviceStatus { get; set; }

        private DateTime _updateDateTime;
        [JsonProperty(PropertyName = "update_date")]
        public DateTime UpdateDateTime
        {
            get => _updateDateTime;
            // The value is relabeled as UTC without being converted, so a Local 10:00 is stored as
            // 10:00 Utc. This differs from the v41 road event setters, which call ToUniversalTime
            // on Local input.
            set => _updateDateTime = DateTime.SpecifyKind(value, DateTimeKind.Utc);
        }

        [JsonProperty(PropertyName = "has_automatic_location")]
        public bool HasAutomaticLocation { get; set; }

        [JsonProperty(PropertyName = "name", NullValueHandling = NullValueHandling.Ignore)]
        public string Name { get; set; }

        [JsonProperty(PropertyName = "description", NullValueHandling = NullValueHandling.Ignore)]
        public string Description { get; set; }

        [JsonProperty(PropertyName = "status_messages", NullValueHandling = NullValueHandling.Ignore)]
        public List<string> StatusMessages { get; set; }

        /// <summary>
        /// When this is null, "is_moving" is left out, whereas false is written explicitly.
        /// </summary>
        [JsonProperty(PropertyName = "is_moving", NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsMoving { get; set; }

        [JsonProperty(PropertyName = "road_event_ids", NullValueHandling = NullValueHandling.Ignore)]
        public List<string> RoadEventIds { get; set; }

        [JsonProperty(PropertyName = "milepost", NullValueHandling = NullValueHandling.Ignore)]
        public double? Milepost { get; set; }

        [JsonProperty(PropertyName = "make", NullValueHandling = NullValueHandling.Ignore)]
        public string Make { get; set; }

        [JsonProperty(PropertyName = "model", NullValueHandling = NullValueHandling.Ignore)]
        public string Model { get; set; }

        [JsonProperty(PropertyName = "serial_number", NullValueHandling = NullValueHandling.Ignore)]
        public string SerialNumber { get; set; }

        [JsonProperty(PropertyName = "firmware_version", NullValueHandling = NullValueHandling.Ignore)]
        public string FirmwareVersion { get; set; }

        [JsonProperty(PropertyName = "velocity_kph", NullValueHandling = NullValueHandling.Ignore)]
        public float? VelocityKph { get; set; }
    }
}

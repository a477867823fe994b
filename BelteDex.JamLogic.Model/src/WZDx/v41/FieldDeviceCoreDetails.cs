/*
 * Holds the details that the arrow board, camera, sign, beacon, marker, sensor and signal records
 * each embed under core_details. These are device type, source, direction, road names, status and
 * update time, followed by optional descriptive and identification fields. The class is marked
 * [Serializable] and also mapped for protobuf. Its update time is normalised to UTC kind on every
 * assignment.
 */
using Newtonsoft.Json;
using ProtoBuf;
using System;
using System.Collections.Generic;
using BelteDex.JamLogic.Model.WZDx.Enum;

namespace BelteDex.JamLogic.Model.WZDx.v41
{
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class FieldDeviceCoreDetails
    {
        [JsonProperty(PropertyName = "device_type")]
        public FieldDeviceTypeV41 DeviceType { get; set; }

        [JsonProperty(PropertyName = "data_source_id")]
        public string DataSourceId { get; set; }

        [JsonProperty(PropertyName = "road_direction")]
        public DirectionV41 RoadDirection { get; set; }

        [JsonProperty(PropertyName = "road_names")]
        public List<string> RoadNames { get; set; }

        [JsonProperty(PropertyName = "device_status")]
        public FieldDeviceStatus DeviceStatus { get; set; }

        /// <summary>
        /// Backing field for the update time. Assignments through the property always leave it with
        /// UTC kind.
        /// </summary>
        private DateTime _updateDateTime;

        [JsonProperty(PropertyName = "update_date")]
        public DateTime UpdateDateTime
        {
            get => _updateDateTime;
            // Relabels rather than converts: a Local 17:30 value becomes 17:30 UTC, not its UTC
            // equivalent, so callers holding local time convert it before assigning.
            set => _updateDateTime = DateTime.SpecifyKind(value, DateTimeKind.Utc);
        }

        /// <summary>
        /// Non-nullable, so it is always written, and an unset value appears as false.
        /// </summary>
        [JsonProperty(PropertyName = "has_automatic_location")]
        public bool HasAutomaticLocation { get; set; }

        [JsonProperty(PropertyName = "name", NullValueHandling = NullValueHandling.Ignore)]
        public string Name { get; set; }

        [JsonProperty(PropertyName = "description", NullValueHandling = NullValueHandling.Ignore)]
        public string Description { get; set; }

        [JsonProperty(PropertyName = "status_messages", NullValueHandling = NullValueHandling.Ignore)]
        public List<string> StatusMessages { get; set; }

        /// <summary>
        /// Nullable flags and numbers use null for absent, and those keys are dropped from JSON
        /// output. False and 0 are kept.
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
    }
}

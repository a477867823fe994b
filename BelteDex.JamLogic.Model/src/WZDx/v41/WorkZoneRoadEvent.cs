/*
 * Models the properties of a work-zone road event, the payload that a RoadEventFeature places
 * under "properties". It combines the shared core details with dates, verification flags, location
 * method, vehicle impact, lanes, mileposts, work types, worker presence, speed limit,
 * restrictions, accuracy values and status. Members marked NullValueHandling.Ignore are left out
 * of the JSON when null, while the others, such as the mileposts, are always written.
 */
using Newtonsoft.Json;
using ProtoBuf;
using System;
using System.Collections.Generic;
using BelteDex.JamLogic.Model.WZDx.Enum;

namespace BelteDex.JamLogic.Model.WZDx.v41
{
    /// <summary>
    /// protobuf-net's ImplicitFields.AllPublic picks up every public member, so any new public
    /// property also becomes part of the binary contract.
    /// </summary>
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class WorkZoneRoadEvent
    {
        [JsonProperty(PropertyName = "core_details")]
        public RoadEventCoreDetails CoreDetails { get; set; }

        private DateTime _startDate;
        [JsonProperty(PropertyName = "start_date")]
        public DateTime StartDate
        {
            get => _startDate;
            // A Local time is converted with ToUniversalTime. Utc and Unspecified values keep
            // their clock time and only get Kind Utc, so an Unspecified 08:00 is stored as 08:00
            // UTC rather than being shifted.
            set => _startDate = value.Kind == DateTimeKind.Local ? value.ToUniversalTime() : DateTime.SpecifyKind(value, DateTimeKind.Utc);
        }

        private DateTime _endDate;
        [JsonProperty(PropertyName = "end_date")]
        public DateTime EndDate
        {
            get => _endDate;
            // Uses the same rule as StartDate; before any assignment the getter returns
            // default(DateTime) with Kind Unspecified.
            set => _endDate = value.Kind == DateTimeKind.Local ? value.ToUniversalTime() : DateTime.SpecifyKind(value, DateTimeKind.Utc);
        }

        /// <summary>
        /// These four flags are plain bools, so an event built without setting them serializes each
        /// one as false.
        /// </summary>
        [JsonProperty(PropertyName = "is_start_date_verified")]
        public bool IsStartDateVerified { get; set; }

        [JsonProperty(PropertyName = "is_end_date_verified")]
        public bool IsEndDateVerified { get; set; }

        [JsonProperty(PropertyName = "is_start_position_verified")]
        public bool IsStartPositionVerified { get; set; }

        [JsonProperty(PropertyName = "is_end_position_verified")]
        public bool IsEndPositionVerified { get; set; }

        [JsonProperty(PropertyName = "location_method")]
        public LocationMethod LocationMethod { get; set; }

        [JsonProperty(PropertyName = "vehicle_impact")]
        public VehicleImpact VehicleImpact { get; set; }

        [JsonProperty(PropertyName = "lanes", NullValueHandling = NullValueHandling.Ignore)]
        public List<Lane> Lanes { get; set; }

        [JsonProperty(PropertyName = "beginning_cross_street", NullValueHandling = NullValueHandling.Ignore)]
        public string BeginningCrossStreet { get; set; }

        [JsonProperty(PropertyName = "ending_cross_street", NullValueHandling = NullValueHandling.Ignore)]
        public string EndingCrossStreet { get; set; }

        /// <summary>
        /// This value is nullable but not ignored, so an unknown milepost is written as null.
        /// </summary>
        [JsonProperty(PropertyName = "beginning_milepost")]
        public double? BeginningMilepost { get; set; }

        [JsonProperty(PropertyName = "ending_milepost")]
        public double? EndingMilepost { get; set; }

        [JsonProperty(PropertyName = "types_of_work", NullValueHandling = NullValueHandling.Ignore)]
        public List<TypeOfWork> TypeOfWorks { get; set; }

        [JsonProperty(PropertyName = "worker_presence", NullValueHandling = NullValueHandling.Ignore)]
        public WorkerPresence WorkerPresence { get; set; }

        /// <summary>
        /// The key is left out entirely when null, so an event without a reduced limit has no
        /// "reduced_speed_limit_kph" key.
        /// </summary>
        [JsonProperty(PropertyName = "reduced_speed_limit_kph", NullValueHandling = NullValueHandling.Ignore)]
        public double? ReducedSpeedLimitKph { get; set; }

        [JsonProperty(PropertyName = "restrictions", NullValueHandling = NullValueHandling.Ignore)]
        public List<Restriction> Restrictions { get; set; }

        [JsonProperty(PropertyName = "start_date_accuracy", NullValueHandling = NullValueHandling.Ignore)]
        public SpatialVerification StartDateAccuracy { get; set; }

        [JsonProperty(PropertyName = "end_date_accuracy", NullValueHandling = NullValueHandling.Ignore)]
        public SpatialVerification EndDateAccuracy { get; set; }

        [JsonProperty(PropertyName = "beginning_accuracy", NullValueHandling = NullValueHandling.Ignore)]
        public SpatialVerification BeginningAccuracy { get; set; }

        [JsonProperty(PropertyName = "ending_accuracy", NullValueHandling = NullValueHandling.Ignore)]
        public SpatialVerification EndingAccuracy { get; set; }

        [JsonProperty(PropertyName = "event_status", NullValueHandling = NullValueHandling.Ignore)]
        public EventStatus? EventStatus { get; set; }
    }
}

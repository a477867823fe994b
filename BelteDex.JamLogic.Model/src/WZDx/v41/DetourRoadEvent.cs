/*
 * Holds one detour road event for JSON and protobuf-net serialization. It pairs a shared
 * core-details block with the detour's own dates, date accuracies, cross streets, mileposts and
 * status. Once assigned, StartDate and EndDate always read back with Kind Utc.
 */
using System;
using Newtonsoft.Json;
using ProtoBuf;
using BelteDex.JamLogic.Model.WZDx.Enum;

namespace BelteDex.JamLogic.Model.WZDx.v41
{
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class DetourRoadEvent
    {
        [JsonProperty(PropertyName = "core_details")]
        public RoadEventCoreDetails CoreDetails { get; set; }

        private DateTime _startDate;
        [JsonProperty(PropertyName = "start_date")]
        public DateTime StartDate
        {
            get => _startDate;
            // A Local value is converted with ToUniversalTime, while Utc and Unspecified values
            // keep their clock time and are only relabeled; for example an Unspecified 14:00 is
            // stored as 14:00 Utc.
            set => _startDate = value.Kind == DateTimeKind.Local ? value.ToUniversalTime() : DateTime.SpecifyKind(value, DateTimeKind.Utc);
        }

        private DateTime _endDate;

        [JsonProperty(PropertyName = "end_date")]
        public DateTime EndDate
        {
            get => _endDate;
            // Uses the same rule as StartDate; before any assignment the field holds
            // default(DateTime) with Kind Unspecified.
            set => _endDate = value.Kind == DateTimeKind.Local ? value.ToUniversalTime() : DateTime.SpecifyKind(value, DateTimeKind.Utc);
        }

        [JsonProperty(PropertyName = "start_date_accuracy")]
        public SpatialVerification StartDateAccuracy { get; set; }

        [JsonProperty(PropertyName = "end_date_accuracy")]
        public SpatialVerification EndDateAccuracy { get; set; }

        [JsonProperty(PropertyName = "beginning_cross_street", NullValueHandling = NullValueHandling.Ignore)]
        public string BeginningCrossStreet { get; set; }

        [JsonProperty(PropertyName = "ending_cross_street", NullValueHandling = NullValueHandling.Ignore)]
        public string EndingCrossStreet { get; set; }

        /// <summary>
        /// Without NullValueHandling.Ignore, a null milepost is written as null rather than left
        /// out.
        /// </summary>
        [JsonProperty(PropertyName = "beginning_milepost")]
        public double? BeginningMilepost { get; set; }

        [JsonProperty(PropertyName = "ending_milepost")]
        public double? EndingMilepost { get; set; }

        [JsonProperty(PropertyName = "event_status", NullValueHandling = NullValueHandling.Ignore)]
        public EventStatus? EventStatus { get; set; }
    }
}

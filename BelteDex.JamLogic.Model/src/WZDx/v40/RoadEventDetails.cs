/*
 * Models the road events of a feed: one shared RoadEventCoreDetails block plus three event shapes
 * that embed it under core_details. WorkZoneRoadEvent has the most fields, DetourRoadEvent keeps
 * the date, accuracy, cross-street, milepost and status fields, and RestrictionRoadEvent carries
 * only restrictions and lanes. Every date setter normalizes to UTC: Local values are converted,
 * and any other Kind is relabelled. Optional fields marked Ignore vanish from JSON when null,
 * while nullable fields without that setting are written as null.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using ProtoBuf;
using BelteDex.JamLogic.Model.WZDx.Enum;
 
namespace BelteDex.JamLogic.Model.WZDx.v40
{
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class RoadEventCoreDetails
    {
        [JsonProperty(PropertyName = "event_type")] public EventType EventType { get; set; }
        [JsonProperty(PropertyName = "data_source_id")] public string DataSourceId { get; set; }
        [JsonProperty(PropertyName = "road_names")] public List<string> RoadNames { get; set; }
        [JsonProperty(PropertyName = "direction")] public DirectionV40 Direction { get; set; }
        [JsonProperty(PropertyName = "relationship", NullValueHandling = NullValueHandling.Ignore)] public Relationship Relationship { get; set; }
        [JsonProperty(PropertyName = "description", NullValueHandling = NullValueHandling.Ignore)] public string Description { get; set; }
        
        /// <summary>
        /// Starts as null, so an event with no creation date omits creation_date entirely.
        /// </summary>
        private DateTime? _creationDateTime;
        [JsonProperty(PropertyName = "creation_date", NullValueHandling = NullValueHandling.Ignore)] public DateTime? CreationDateTime 
        { 
            get { return _creationDateTime; }
            // Local values are shifted to UTC, while Unspecified or Utc values keep their clock
            // time and only get the Utc kind. For example, at a UTC+2 offset, a Local 10:00
            // becomes 08:00 UTC, whereas an Unspecified 10:00 becomes 10:00 UTC. A null stays
            // null.
            set { _creationDateTime = value.HasValue ? (value.Value.Kind == DateTimeKind.Local ? value.Value.ToUniversalTime() : DateTime.SpecifyKind(value.Value, DateTimeKind.Utc)) : null; }
        }
        
        private DateTime? _updateDateTime;
        /// <summary>
        /// Nullable like the creation date but without Ignore, so a missing update date is
        /// serialized as "update_date": null.
        /// </summary>
        [JsonProperty(PropertyName = "update_date")] public DateTime? UpdateDateTime 
        { 
            get { return _updateDateTime; }
            set { _updateDateTime = value.HasValue ? (value.Value.Kind == DateTimeKind.Local ? value.Value.ToUniversalTime() : DateTime.SpecifyKind(value.Value, DateTimeKind.Utc)) : null; }
        }
    }

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class WorkZoneRoadEvent
    {
        [JsonProperty(PropertyName = "core_details")] public RoadEventCoreDetails CoreDetails { get; set; }
        
        /// <summary>
        /// Non-nullable, so before the setter runs this holds default(DateTime) with Kind
        /// Unspecified. Only assignments made through the property are normalized.
        /// </summary>
        private DateTime _startDate;
        [JsonProperty(PropertyName = "start_date")] public DateTime StartDate 
        { 
            get { return _startDate; }
            // Same rule as the core details: Local values are converted with ToUniversalTime, and
            // other kinds are relabelled as Utc with their clock time unchanged.
            set { _startDate = value.Kind == DateTimeKind.Local ? value.ToUniversalTime() : DateTime.SpecifyKind(value, DateTimeKind.Utc); }
        }
        
        private DateTime _endDate;
        [JsonProperty(PropertyName = "end_date")] public DateTime EndDate 
        { 
            get { return _endDate; }
            set { _endDate = value.Kind == DateTimeKind.Local ? value.ToUniversalTime() : DateTime.SpecifyKind(value, DateTimeKind.Utc); }
        }
        
        /// <summary>
        /// The four accuracy fields and the two that follow are non-nullable enums, so they are
        /// always written, falling back to the enum's default member when unset.
        /// </summary>
        [JsonProperty(PropertyName = "start_date_accuracy")] public SpatialVerification StartDateAccuracy { get; set; }
        [JsonProperty(PropertyName = "end_date_accuracy")] public SpatialVerification EndDateAccuracy { get; set; }
        [JsonProperty(PropertyName = "beginning_accuracy")] public SpatialVerification BeginningAccuracy { get; set; }
        [JsonProperty(PropertyName = "ending_accuracy")] public SpatialVerification EndingAccuracy { get; set; }
        [JsonProperty(PropertyName = "location_method")] public LocationMethod LocationMethod { get; set; }
        [JsonProperty(PropertyName = "vehicle_impact")] public VehicleImpact VehicleImpact { get; set; }
        
        [JsonProperty(PropertyName = "lanes", NullValueHandling = NullValueHandling.Ignore)] public List<Lane> Lanes { get; set; }
        [JsonProperty(PropertyName = "beginning_cross_street", NullValueHandling = NullValueHandling.Ignore)] public string BeginningCrossStreet { get; set; }
        [JsonProperty(PropertyName = "ending_cross_street", NullValueHandling = NullValueHandling.Ignore)] public string EndingCrossStreet { get; set; }
        /// <summary>
        /// The mileposts have no Ignore setting, so an event without them is written with explicit
        /// nulls, while the cross streets above are dropped when null.
        /// </summary>
        [JsonProperty(PropertyName = "beginning_milepost")] public double? BeginningMilepost { get; set; }
        [JsonProperty(PropertyName = "ending_milepost")] public double? EndingMilepost { get; set; }
        [JsonProperty(PropertyName = "event_status", NullValueHandling = NullValueHandling.Ignore)] public EventStatus? EventStatus { get; set; }
        [JsonProperty(PropertyName = "types_of_work", NullValueHandling = NullValueHandling.Ignore)] public List<TypeOfWork> TypeOfWorks { get; set; }
        [JsonProperty(PropertyName = "worker_presence", NullValueHandling = NullValueHandling.Ignore)] public WorkerPresence WorkerPresence { get; set; }
        [JsonProperty(PropertyName = "reduced_speed_limit_kph", NullValueHandling = NullValueHandling.Ignore)] public double? ReducedSpeedLimitKph { get; set; }
        [JsonProperty(PropertyName = "restrictions", NullValueHandling = NullValueHandling.Ignore)] public List<Restriction> Restrictions { get; set; }
    }

    /// <summary>
    /// Detour events share the work-zone date handling and descriptive fields but have no lanes,
    /// impact, work types, worker presence or restrictions.
    /// </summary>
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class DetourRoadEvent
    {
        [JsonProperty(PropertyName = "core_details")] public RoadEventCoreDetails CoreDetails { get; set; }
        
        private DateTime _startDate;
        [JsonProperty(PropertyName = "start_date")] public DateTime StartDate 
        { 
            get { return _startDate; }
            // Same UTC normalization as the work-zone start date.
            set { _startDate = value.Kind == DateTimeKind.Local ? value.ToUniversalTime() : DateTime.SpecifyKind(value, DateTimeKind.Utc); }
        }
        
        private DateTime _endDate;
        [JsonProperty(PropertyName = "end_date")] public DateTime EndDate 
        { 
            get { return _endDate; }
            set { _endDate = value.Kind == DateTimeKind.Local ? value.ToUniversalTime() : DateTime.SpecifyKind(value, DateTimeKind.Utc); }
        }
        
        [JsonProperty(PropertyName = "start_date_accuracy")] public SpatialVerification StartDateAccuracy { get; set; }
        [JsonProperty(PropertyName = "end_date_accuracy")] public SpatialVerification EndDateAccuracy { get; set; }
        [JsonProperty(PropertyName = "beginning_cross_street", NullValueHandling = NullValueHandling.Ignore)] public string BeginningCrossStreet { get; set; }
        [JsonProperty(PropertyName = "ending_cross_street", NullValueHandling = NullValueHandling.Ignore)] public string EndingCrossStreet { get; set; }
        [JsonProperty(PropertyName = "beginning_milepost")] public double? BeginningMilepost { get; set; }
        [JsonProperty(PropertyName = "ending_milepost")] public double? EndingMilepost { get; set; }
        [JsonProperty(PropertyName = "event_status", NullValueHandling = NullValueHandling.Ignore)] public EventStatus? EventStatus { get; set; }
    }

    /// <summary>
    /// Carries only the core block and the optional restriction and lane lists. It has no date
    /// fields, so no UTC normalization happens in this class beyond what the core details do.
    /// </summary>
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class RestrictionRoadEvent
    {
        [JsonProperty(PropertyName = "core_details")] public RoadEventCoreDetails CoreDetails { get; set; }
        [JsonProperty(PropertyName = "restrictions", NullValueHandling = NullValueHandling.Ignore)] public List<Restriction> Restrictions { get; set; }
        [JsonProperty(PropertyName = "lanes", NullValueHandling = NullValueHandling.Ignore)] public List<Lane> Lanes { get; set; }
    }
}

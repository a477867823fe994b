/*
 * Defines the data model for a work-zone road-event feed in GeoJSON FeatureCollection form, read
 * and written both as JSON through Newtonsoft attributes and as protobuf through protobuf-net.
 * WzdxRootObject holds a FeedInfo and a list of RoadEventFeature items. Each feature carries a
 * WorkZoneRoadEvent as its "properties" and a Geometry, and each event nests RoadEventCoreDetails,
 * lanes, restrictions and work types. Several date setters convert incoming times to UTC, and
 * FeedInfo reads its update time from the clock whenever it is accessed. Members marked
 * NullValueHandling.Ignore are left out of the JSON when null, while other members are written as
 * null.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using ProtoBuf;
using BelteDex.JamLogic.Model.WZDx.Enum;

#nullable disable

namespace BelteDex.JamLogic.Model.WZDx.v42;

/// <summary>
/// Root of the road-event feed. ImplicitFields.AllPublic makes every public member a protobuf
/// field, and protobuf-net numbers implicit fields in alphabetical order, so renaming or adding a
/// public member can renumber others. The JSON names come only from the JsonProperty attributes.
/// </summary>
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class WzdxRootObject
{
    /// <summary>
    /// Creating the list and FeedInfo up front lets callers add features without a null check, and
    /// an empty feed then serializes as "features": [] rather than null.
    /// </summary>
    public WzdxRootObject()
    {
        RoadEventFeature = new List<RoadEventFeature>();
        FeedInfo   = new FeedInfo();
        
    }

    [JsonProperty(PropertyName = "feed_info")] 
    public FeedInfo FeedInfo { get; set; }

    /// <summary>
    /// The constructor does not create this, and it has no Ignore setting, so unless it is assigned
    /// it is written as "road_event_feed_info": null.
    /// </summary>
    [JsonProperty(PropertyName = "road_event_feed_info")] 
    public FeedInfo RoadEventFeedInfo { get; set; }

    /// <summary>
    /// This get-only constant always emits "FeatureCollection". When reading JSON, Newtonsoft
    /// cannot set it, so any incoming "type" value is dropped.
    /// </summary>
    [JsonProperty(PropertyName = "type")] public string FeatureCollection => "FeatureCollection";


    [JsonProperty(PropertyName = "features")]
    public List<RoadEventFeature> RoadEventFeature { get; set; }
    /// <summary>
    /// This is left out of the JSON while it is null. Nothing here computes it, so it is written
    /// exactly as assigned.
    /// </summary>
    [JsonProperty(PropertyName = "bbox", NullValueHandling = NullValueHandling.Ignore)]
    public List<double>? BoundingBox { get; set; }
}

/// <summary>
/// This type is shared by both feed roots, and each root's constructor creates one.
/// </summary>
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class FeedInfo
{
    /// <summary>
    /// Starting with an empty list means "data_sources" serializes as [] when no sources are added.
    /// </summary>
    public FeedInfo()
    {
        DataSources = new List<FeedDataSource>();
    }
    [JsonProperty(PropertyName = "publisher")]
    public string Publisher { get; set; }

    [JsonProperty(PropertyName = "version")]
    public string VersionNo { get; set; }

    [JsonProperty(PropertyName = "license")]
    public string License { get; set; }

    [JsonProperty(PropertyName = "data_sources")]
    public List<FeedDataSource> DataSources { get; set; }

    /// <summary>
    /// This is computed on every read and never stored, so two serializations of the same object
    /// give two different timestamps, and an update_date coming in from JSON is discarded.
    /// </summary>
    [JsonProperty(PropertyName = "update_date")]
    public DateTime TimeStampUpdate => DateTime.SpecifyKind(DateTime.UtcNow, DateTimeKind.Utc);

    /// <summary>
    /// This is a non-nullable int, so when unset it is written as 0 rather than being omitted.
    /// </summary>
    [JsonProperty(PropertyName = "update_frequency")]
    public int UpdateFrequency { get; set; }

    [JsonProperty(PropertyName = "contact_name")]
    public string ContactName { get; set; }

    [JsonProperty(PropertyName = "contact_email")]
    public string ContactEmail { get; set; }
}

/// <summary>
/// One GeoJSON feature. "properties" maps to the event, and because RoadEvent is typed
/// WorkZoneRoadEvent, only that event type can be placed here.
/// </summary>
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class RoadEventFeature
{
    /// <summary>
    /// This type does not generate the id, so an unassigned id is written as "id": null.
    /// </summary>
    [JsonProperty(PropertyName = "id")] public string Id { get; set; }
    [JsonProperty(PropertyName = "type")] public string Feature => "Feature";

    [JsonProperty(PropertyName = "properties")]
    public WorkZoneRoadEvent RoadEvent { get; set; } 

    [JsonProperty(PropertyName = "geometry")]
    public Geometry Geometry { get; set; }
    [JsonProperty(PropertyName = "bbox", NullValueHandling = NullValueHandling.Ignore)]
    public List<double>? BoundingBox { get; set; }
}

/// <summary>
/// These core fields are shared by WorkZoneRoadEvent, DetourRoadEvent and RestrictionRoadEvent
/// through their CoreDetails properties.
/// </summary>
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class RoadEventCoreDetails
{
    /// <summary>
    /// Private backing fields let the setters below convert a time to UTC before storing it, and
    /// the getters return the stored value unchanged.
    /// </summary>
    private DateTime? _creationDateTime;
    private DateTime? _updateDateTime;

    [JsonProperty(PropertyName = "event_type")]
    public EventType EventType { get; set; }

    [JsonProperty(PropertyName = "data_source_id")]
    public string DataSourceId { get; set; }

    [JsonProperty(PropertyName = "road_names", NullValueHandling = NullValueHandling.Ignore)]
    public List<string> RoadNames { get; set; }

    [JsonProperty(PropertyName = "direction")]
    public DirectionV42 Direction { get; set; }

    [JsonProperty(PropertyName = "related_road_events", NullValueHandling = NullValueHandling.Ignore)]
    public List<RelatedRoadEvent>? RelatedRoadEvents { get; set; }

    [JsonProperty(PropertyName = "relationship", NullValueHandling = NullValueHandling.Ignore)]
    public Relationship? Relationship { get; set; }

    [JsonProperty(PropertyName = "name", NullValueHandling = NullValueHandling.Ignore)]
    public string Name { get; set; }

    [JsonProperty(PropertyName = "description", NullValueHandling = NullValueHandling.Ignore)]
    public string Description { get; set; }

    /// <summary>
    /// Because this is omitted when null, a missing creation date produces no "creation_date" key
    /// at all.
    /// </summary>
    [JsonProperty(PropertyName = "creation_date", NullValueHandling = NullValueHandling.Ignore)]
    public DateTime? CreationDateTime
    {
        get => _creationDateTime;
        // A Local time is shifted to UTC, while an Unspecified or UTC time keeps its clock value
        // and is only relabelled UTC. For example, 10:00 Local at UTC+2 becomes 08:00 UTC, but
        // 10:00 Unspecified becomes 10:00 UTC.
        set => _creationDateTime = value == null
            ? null
            : (value.Value.Kind == DateTimeKind.Local ? value.Value.ToUniversalTime() : DateTime.SpecifyKind(value.Value, DateTimeKind.Utc));
    }

    /// <summary>
    /// This follows the same UTC rule as CreationDateTime, but it has no Ignore setting, so a null
    /// value is written as "update_date": null.
    /// </summary>
    [JsonProperty(PropertyName = "update_date")]
    public DateTime? UpdateDateTime
    {
        get => _updateDateTime;
        set => _updateDateTime = value == null
            ? null
            : (value.Value.Kind == DateTimeKind.Local ? value.Value.ToUniversalTime() : DateTime.SpecifyKind(value.Value, DateTimeKind.Utc));
    }
        
}

/// <summary>
/// The event body of a road-event feature. It adds dates, verification flags, location, impact,
/// lanes and work details to the shared core details.
/// </summary>
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class WorkZoneRoadEvent
{
    /// <summary>
    /// If the setter never runs, these hold DateTime.MinValue with Kind Unspecified, and the
    /// getters return that value without conversion.
    /// </summary>
    private DateTime _startDate;
    private DateTime _endDate;

    [JsonProperty(PropertyName = "core_details")]
    public RoadEventCoreDetails CoreDetails { get; set; }

    [JsonProperty(PropertyName = "start_date")]
    public DateTime StartDate
    {
        get => _startDate;
        // A Local value is converted with ToUniversalTime, and any other Kind is stamped UTC with
        // its clock value unchanged. For example, 2:00 Unspecified is stored as 2:00 UTC.
        set => _startDate = value.Kind == DateTimeKind.Local ? value.ToUniversalTime() : DateTime.SpecifyKind(value, DateTimeKind.Utc);
    }

    [JsonProperty(PropertyName = "end_date")]
    public DateTime EndDate
    {
        get => _endDate;
        set => _endDate = value.Kind == DateTimeKind.Local ? value.ToUniversalTime() : DateTime.SpecifyKind(value, DateTimeKind.Utc);
    }

    [JsonProperty(PropertyName = "is_start_date_verified")]
    public bool IsStartDateVerified { get; set; }

    [JsonProperty(PropertyName = "is_end_date_verified")]
    public bool IsEndDateVerified { get; set; }

    [JsonProperty(PropertyName = "is_start_position_verified")]
    public bool IsStartPositionVerified { get; set; }

    [JsonProperty(PropertyName = "is_end_position_verified")]
    public bool IsEndPositionVerified { get; set; }

    /// <summary>
    /// This nullable enum is omitted from the JSON when unset. The non-nullable enums below are
    /// always written, and when unassigned they hold their default value of 0.
    /// </summary>
    [JsonProperty(PropertyName = "work_zone_type", NullValueHandling = NullValueHandling.Ignore)]
    public WorkZoneType? WorkZoneType { get; set; }

    [JsonProperty(PropertyName = "location_method")]
    public LocationMethod LocationMethod { get; set; }

    [JsonProperty(PropertyName = "vehicle_impact")]
    public VehicleImpact VehicleImpact { get; set; }

    [JsonProperty(PropertyName = "impacted_cds_curb_zones", NullValueHandling = NullValueHandling.Ignore)]
    public List<CdsCurbZonesReference>? ImpactedCdsCurbZones { get; set; }

    [JsonProperty(PropertyName = "lanes", NullValueHandling = NullValueHandling.Ignore)]
    public List<Lane>? Lanes { get; set; }

    [JsonProperty(PropertyName = "beginning_cross_street", NullValueHandling = NullValueHandling.Ignore)]
    public string BeginningCrossStreet { get; set; }

    [JsonProperty(PropertyName = "ending_cross_street", NullValueHandling = NullValueHandling.Ignore)]
    public string EndingCrossStreet { get; set; }

    /// <summary>
    /// Neither milepost has an Ignore setting, so an unset milepost appears as null in the output.
    /// </summary>
    [JsonProperty(PropertyName = "beginning_milepost")]
    public double? BeginningMilepost { get; set; }

    [JsonProperty(PropertyName = "ending_milepost")]
    public double? EndingMilepost { get; set; }

    [JsonProperty(PropertyName = "types_of_work", NullValueHandling = NullValueHandling.Ignore)]
    public List<TypeOfWork>? TypeOfWorks { get; set; }

    [JsonProperty(PropertyName = "worker_presence", NullValueHandling = NullValueHandling.Ignore)]
    public WorkerPresence? WorkerPresence { get; set; }

    [JsonProperty(PropertyName = "reduced_speed_limit_kph", NullValueHandling = NullValueHandling.Ignore)]
    public double? ReducedSpeedLimitKph { get; set; }

    [JsonProperty(PropertyName = "restrictions", NullValueHandling = NullValueHandling.Ignore)]
    public List<Restriction>? Restrictions { get; set; }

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

/// <summary>
/// Uses the same UTC-normalizing date setters as WorkZoneRoadEvent. Here the accuracy fields and
/// mileposts have no Ignore setting, so they are always written.
/// </summary>
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class DetourRoadEvent
{
    private DateTime _startDate;
    private DateTime _endDate;

    [JsonProperty(PropertyName = "core_details")]
    public RoadEventCoreDetails CoreDetails { get; set; }

    [JsonProperty(PropertyName = "start_date")]
    public DateTime StartDate
    {
        get => _startDate;
        // This applies the same rule as WorkZoneRoadEvent.StartDate: Local values are shifted to
        // UTC, and all other values are relabelled UTC.
        set => _startDate = value.Kind == DateTimeKind.Local ? value.ToUniversalTime() : DateTime.SpecifyKind(value, DateTimeKind.Utc);
    }

    [JsonProperty(PropertyName = "end_date")]
    public DateTime EndDate
    {
        get => _endDate;
        set => _endDate = value.Kind == DateTimeKind.Local ? value.ToUniversalTime() : DateTime.SpecifyKind(value, DateTimeKind.Utc);
    }

    [JsonProperty(PropertyName = "start_date_accuracy")]
    public SpatialVerification StartDateAccuracy { get; set; }

    [JsonProperty(PropertyName = "end_date_accuracy")]
    public SpatialVerification EndDateAccuracy { get; set; }

    [JsonProperty(PropertyName = "beginning_cross_street", NullValueHandling = NullValueHandling.Ignore)]
    public string? BeginningCrossStreet { get; set; }

    [JsonProperty(PropertyName = "ending_cross_street", NullValueHandling = NullValueHandling.Ignore)]
    public string? EndingCrossStreet { get; set; }

    [JsonProperty(PropertyName = "beginning_milepost")]
    public double? BeginningMilepost { get; set; }

    [JsonProperty(PropertyName = "ending_milepost")]
    public double? EndingMilepost { get; set; }

    [JsonProperty(PropertyName = "event_status", NullValueHandling = NullValueHandling.Ignore)]
    public EventStatus? EventStatus { get; set; }
}

/// <summary>
/// Carries only core details plus optional restrictions and lanes. It has no dates, so no UTC
/// normalization happens here.
/// </summary>
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class RestrictionRoadEvent
{
    [JsonProperty(PropertyName = "core_details")]
    public RoadEventCoreDetails CoreDetails { get; set; }

    [JsonProperty(PropertyName = "restrictions", NullValueHandling = NullValueHandling.Ignore)]
    public List<Restriction>? Restrictions { get; set; }

    [JsonProperty(PropertyName = "lanes", NullValueHandling = NullValueHandling.Ignore)]
    public List<Lane>? Lanes { get; set; }
}

/// <summary>
/// Describes one data source listed in FeedInfo.DataSources.
/// </summary>
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class FeedDataSource
{
    public FeedDataSource()
    {
    }

    [JsonProperty(PropertyName = "data_source_id")]
    public string DataSourceId { get; set; }

    [JsonProperty(PropertyName = "organization_name")]
    public string OrganizationName { get; set; }

    /// <summary>
    /// Unlike the core-detail dates, this has no normalizing setter, so the value keeps whatever
    /// Kind it was assigned. It has no Ignore setting, so null is written as null.
    /// </summary>
    [JsonProperty(PropertyName = "update_date")]
    public DateTime? UpdateDate { get; set; }

    [JsonProperty(PropertyName = "update_frequency")]
    public int? UpdateFrequency { get; set; }

    [JsonProperty(PropertyName = "contact_name", NullValueHandling = NullValueHandling.Ignore)]
    public string? ContactName { get; set; }

    [JsonProperty(PropertyName = "contact_email", NullValueHandling = NullValueHandling.Ignore)]
    public string? ContactEmail { get; set; }
}

/// <summary>
/// Order is a plain int with no range check here, and an unset Order serializes as 0.
/// </summary>
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class Lane
{
    [JsonProperty(PropertyName = "order")]
    public int Order { get; set; }

    [JsonProperty(PropertyName = "type")]
    public LaneTypeV41 Type { get; set; }

    [JsonProperty(PropertyName = "status")]
    public LaneStatus Status { get; set; }

    [JsonProperty(PropertyName = "restrictions", NullValueHandling = NullValueHandling.Ignore)]
    public List<Restriction>? Restrictions { get; set; }
}

[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class TypeOfWork
{
    [JsonProperty(PropertyName = "type_name")]
    public WorkTypeName TypeName { get; set; }

    [JsonProperty(PropertyName = "is_architectural_change", NullValueHandling = NullValueHandling.Ignore)]
    public bool? IsArchitecturalChange { get; set; }
}

/// <summary>
/// The value and the unit are independently optional. Nothing here requires a unit when a value is
/// present, and each is omitted from the JSON when null.
/// </summary>
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class Restriction
{
    [JsonProperty(PropertyName = "type")]
    public RestrictionTypeV41 RestrictionType { get; set; }

    [JsonProperty(PropertyName = "value", NullValueHandling = NullValueHandling.Ignore)]
    public double? RestrictionValue { get; set; }

    [JsonProperty(PropertyName = "unit", NullValueHandling = NullValueHandling.Ignore)]
    public UnitOfMeasurement? RestrictionUnit { get; set; }
}

/// <summary>
/// Each list holds event id strings and is omitted when null, so an empty Relationship serializes
/// as {}.
/// </summary>
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class Relationship
{
    [JsonProperty(PropertyName = "first", NullValueHandling = NullValueHandling.Ignore)]
    public List<string>? First { get; set; }

    [JsonProperty(PropertyName = "next", NullValueHandling = NullValueHandling.Ignore)]
    public List<string>? Next { get; set; }

    [JsonProperty(PropertyName = "parents", NullValueHandling = NullValueHandling.Ignore)]
    public List<string>? Parents { get; set; }

    [JsonProperty(PropertyName = "children", NullValueHandling = NullValueHandling.Ignore)]
    public List<string>? Children { get; set; }

}

/// <summary>
/// Neither member has an Ignore setting, so unset ids or an unset URL are written as null.
/// </summary>
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class CdsCurbZonesReference
{
    [JsonProperty(PropertyName = "cds_curb_zone_ids")]
    public List<string> CdsCurbZoneIds { get; set; }

    [JsonProperty(PropertyName = "cds_curbs_api_url")]
    public string CdsCurbApiUrl { get; set; }
}

[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class RelatedRoadEvent
{
    [JsonProperty(PropertyName = "type")]
    public RelatedRoadEventType Type { get; set; }

    [JsonProperty(PropertyName = "id")]
    public string Id { get; set; }
}

/// <summary>
/// Coordinates has only two levels: a list of positions, each a list of numbers in GeoJSON order
/// ([longitude, latitude]).
/// </summary>
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class Geometry
{
    [JsonProperty(PropertyName = "type")]
    public GeometryType Type { get; set; }

    [JsonProperty(PropertyName = "coordinates")]
    public List<List<double>> Coordinates { get; set; }
}

/// <summary>
/// Only AreWorkersPresent is always written. Every other member is omitted when null.
/// </summary>
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class WorkerPresence
{
    [JsonProperty(PropertyName = "are_workers_present")]
    public bool AreWorkersPresent { get; set; }

    [JsonProperty(PropertyName = "definition", NullValueHandling = NullValueHandling.Ignore)]
    public List<WorkerPresenceDefinition>? Definition { get; set; }

    [JsonProperty(PropertyName = "method", NullValueHandling = NullValueHandling.Ignore)]
    public WorkerPresenceMethod? Method { get; set; }

    /// <summary>
    /// This date is stored as assigned, with no conversion to UTC.
    /// </summary>
    [JsonProperty(PropertyName = "worker_presence_last_confirmed_date", NullValueHandling = NullValueHandling.Ignore)]
    public DateTime? WorkerPresenceLastConfirmedDate { get; set; }

    [JsonProperty(PropertyName = "confidence", NullValueHandling = NullValueHandling.Ignore)]
    public WorkerPresenceConfidence? Confidence { get; set; }
}

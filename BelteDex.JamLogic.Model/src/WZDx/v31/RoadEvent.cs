/*
 * Carries the properties of one work-zone road event: where it lies, when it runs, how it affects
 * traffic, and optional lanes, work types and relationships. Each date setter normalizes its
 * input, so once a date is set the stored value carries DateTimeKind.Utc. Members marked to ignore
 * nulls vanish from the JSON when unset. Others, such as the mileposts and update_date, are
 * written as explicit nulls.
 */
using ProtoBuf;
using Newtonsoft.Json;
using BelteDex.JamLogic.Model.WZDx.Enum;

namespace BelteDex.JamLogic.Model.WZDx.v31;

[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class RoadEvent
{
    [JsonProperty(PropertyName = "event_type")]
    public EventType EventType { get; set; }

    [JsonProperty(PropertyName = "data_source_id")]
    public string DataSourceId { get; set; }

    [JsonProperty(PropertyName = "road_names")]
    public List<string> RoadNames { get; set; }

    [JsonProperty(PropertyName = "direction")]
    public DirectionV40 Direction { get; set; }

    [JsonProperty(PropertyName = "beginning_cross_street", NullValueHandling = NullValueHandling.Ignore)]
    public string BeginningCrossStreet { get; set; }

    [JsonProperty(PropertyName = "ending_cross_street", NullValueHandling = NullValueHandling.Ignore)]
    public string EndingCrossStreet { get; set; }

    [JsonProperty(PropertyName = "beginning_milepost")]
    public double? BeginningMilepost { get; set; }

    [JsonProperty(PropertyName = "ending_milepost")]
    public double? EndingMilepost { get; set; }

    [JsonProperty(PropertyName = "beginning_accuracy")]
    public SpatialVerification BeginningAccuracy { get; set; }

    [JsonProperty(PropertyName = "ending_accuracy")]
    public SpatialVerification EndingAccuracy { get; set; }

    /// <summary>
    /// Holds DateTime.MinValue with Unspecified kind until StartDate is assigned, because only the
    /// setter normalizes the kind.
    /// </summary>
    private DateTime _startDate;
    [JsonProperty(PropertyName = "start_date")]
    public DateTime StartDate
    {
        get => _startDate;
        // A Local value is converted to UTC, which shifts its clock time. An Unspecified or Utc
        // value keeps its clock time and is only relabeled as UTC. For example, Unspecified 08:00
        // stays 08:00 marked UTC, while Local 08:00 in a zone at UTC+2 becomes 06:00 UTC.
        set => _startDate = value.Kind == DateTimeKind.Local ? value.ToUniversalTime() : DateTime.SpecifyKind(value, DateTimeKind.Utc);
    }

    private DateTime _endDate;
    [JsonProperty(PropertyName = "end_date")]
    public DateTime EndDate
    {
        get => _endDate;
        // Applies the same Local-to-UTC conversion and relabeling as StartDate.
        set => _endDate = value.Kind == DateTimeKind.Local ? value.ToUniversalTime() : DateTime.SpecifyKind(value, DateTimeKind.Utc);
    }

    [JsonProperty(PropertyName = "start_date_accuracy")]
    public SpatialVerification StartDateAccuracy { get; set; }

    [JsonProperty(PropertyName = "end_date_accuracy")]
    public SpatialVerification EndDateAccuracy { get; set; }

    [JsonProperty(PropertyName = "event_status", NullValueHandling = NullValueHandling.Ignore)]
    public EventStatus? EventStatus { get; set; }

    [JsonProperty(PropertyName = "vehicle_impact")]
    public VehicleImpact VehicleImpact { get; set; }

    [JsonProperty(PropertyName = "relationship", NullValueHandling = NullValueHandling.Ignore)]
    public Relationship Relationship { get; set; }

    [JsonProperty(PropertyName = "workers_present", NullValueHandling = NullValueHandling.Ignore)]
    public bool? WorkersPresent { get; set; }

    [JsonProperty(PropertyName = "reduced_speed_limit", NullValueHandling = NullValueHandling.Ignore)]
    public int? ReducedSpeedLimit { get; set; }

    /// <summary>
    /// Lists only restriction kinds, with no value or unit, unlike the LaneRestriction entries on
    /// each lane.
    /// </summary>
    [JsonProperty(PropertyName = "restrictions", NullValueHandling = NullValueHandling.Ignore)]
    public List<RestrictionTypeV31> Restrictions { get; set; }

    [JsonProperty(PropertyName = "description", NullValueHandling = NullValueHandling.Ignore)]
    public string Description { get; set; }

    [JsonProperty(PropertyName = "creation_date", NullValueHandling = NullValueHandling.Ignore)]
    public DateTime? CreationDateTime
    {
        get => _creationDateTime;
        // A null input stays null; otherwise the value is normalized exactly as in the StartDate
        // setter.
        set => _creationDateTime = value.HasValue ? value.Value.Kind == DateTimeKind.Local ? value.Value.ToUniversalTime() : DateTime.SpecifyKind(value.Value, DateTimeKind.Utc) : null;
    }

    private DateTime? _creationDateTime;

    [JsonProperty(PropertyName = "update_date")]
    public DateTime? UpdateDateTime
    {
        get => _updateDateTime;
        // Unlike creation_date, a null here is still written to JSON as an explicit null, because
        // no NullValueHandling is set.
        set => _updateDateTime = value.HasValue ? value.Value.Kind == DateTimeKind.Local ? value.Value.ToUniversalTime() : DateTime.SpecifyKind(value.Value, DateTimeKind.Utc) : null;
    }

    private DateTime? _updateDateTime;

    [JsonProperty(PropertyName = "types_of_work", NullValueHandling = NullValueHandling.Ignore)]
    public List<TypeOfWork> TypeOfWorks { get; set; }

    [JsonProperty(PropertyName = "lanes", NullValueHandling = NullValueHandling.Ignore)]
    public List<Lane> Lanes { get; set; }
}

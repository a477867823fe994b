/*
 * Plain data classes that give each part of a road-event feed both a JSON form and a protobuf
 * form. Each class maps its public properties to snake_case JSON names through Json.NET
 * attributes. protobuf-net numbers the public members implicitly, in alphabetical order of name,
 * so adding or renaming a public member can change the tags that existing binary data relies on.
 * Lane and the road events nest Restriction lists, WorkerPresence and TypeOfWork hang off a
 * work-zone event, and Relationship links events by their id strings.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using ProtoBuf;
using BelteDex.JamLogic.Model.WZDx.Enum;
 
namespace BelteDex.JamLogic.Model.WZDx.v40
{
    /// <summary>
    /// Source metadata for a feed. UpdateDate and UpdateFrequency are nullable but have no Ignore
    /// setting, so a null value is written as an explicit JSON null. The two contact fields are
    /// dropped from the output when null.
    /// </summary>
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class FeedDataSource
    {
        [JsonProperty(PropertyName = "data_source_id")] public string DataSourceId { get; set; }
        [JsonProperty(PropertyName = "organization_name")] public string OrganizationName { get; set; }
        [JsonProperty(PropertyName = "update_date")] public DateTime? UpdateDate { get; set; }
        [JsonProperty(PropertyName = "update_frequency")] public int? UpdateFrequency { get; set; }
        [JsonProperty(PropertyName = "contact_name", NullValueHandling = NullValueHandling.Ignore)] public string ContactName { get; set; }
        [JsonProperty(PropertyName = "contact_email", NullValueHandling = NullValueHandling.Ignore)] public string ContactEmail { get; set; }
    }

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class Lane
    {
        /// <summary>
        /// Not nullable, so an unset lane is written with order 0 rather than being omitted.
        /// </summary>
        [JsonProperty(PropertyName = "order")] public int Order { get; set; }
        [JsonProperty(PropertyName = "type")] public LaneTypeV40 Type { get; set; }
        [JsonProperty(PropertyName = "status")] public LaneStatus Status { get; set; }
        /// <summary>
        /// Optional per-lane restrictions, using the same Restriction shape that the road events
        /// use at event level.
        /// </summary>
        [JsonProperty(PropertyName = "restrictions", NullValueHandling = NullValueHandling.Ignore)] public List<Restriction> Restrictions { get; set; }
    }

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class TypeOfWork
    {
        [JsonProperty(PropertyName = "type_name")] public WorkTypeName TypeName { get; set; }
        [JsonProperty(PropertyName = "is_architectural_change", NullValueHandling = NullValueHandling.Ignore)] public bool? IsArchitecturalChange { get; set; }
    }

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class Restriction
    {
        [JsonProperty(PropertyName = "type")] public RestrictionTypeV40 RestrictionType { get; set; }
        /// <summary>
        /// Value and unit are optional independently of each other, so a restriction can carry only
        /// its type, a bare number, or a number with a unit.
        /// </summary>
        [JsonProperty(PropertyName = "value", NullValueHandling = NullValueHandling.Ignore)] public double? RestrictionValue { get; set; }
        [JsonProperty(PropertyName = "unit", NullValueHandling = NullValueHandling.Ignore)] public UnitOfMeasurement? RestrictionUnit { get; set; }
    }

    /// <summary>
    /// Each list holds id strings of other events. Any list left null is omitted from the JSON, so
    /// an empty object means no links are recorded.
    /// </summary>
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class Relationship
    {
        [JsonProperty(PropertyName = "first", NullValueHandling = NullValueHandling.Ignore)] public List<string> First { get; set; }
        [JsonProperty(PropertyName = "next", NullValueHandling = NullValueHandling.Ignore)] public List<string> Next { get; set; }
        [JsonProperty(PropertyName = "parents", NullValueHandling = NullValueHandling.Ignore)] public List<string> Parents { get; set; }
        [JsonProperty(PropertyName = "children", NullValueHandling = NullValueHandling.Ignore)] public List<string> Children { get; set; }
    }

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class Geometry
    {
        [JsonProperty(PropertyName = "type")] public GeometryType Type { get; set; }
        /// <summary>
        /// Nested lists with one inner list of numbers per position. A two-point line, for example,
        /// is [[x1, y1], [x2, y2]].
        /// </summary>
        [JsonProperty(PropertyName = "coordinates")] public List<List<double>> Coordinates { get; set; }
    }

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class WorkerPresence
    {
        /// <summary>
        /// A plain bool, so it is always written and defaults to false. The optional details that
        /// follow are omitted when null.
        /// </summary>
        [JsonProperty(PropertyName = "are_workers_present")] public bool AreWorkersPresent { get; set; }
        [JsonProperty(PropertyName = "definition", NullValueHandling = NullValueHandling.Ignore)] public List<WorkerPresenceDefinition> Definition { get; set; }
        [JsonProperty(PropertyName = "method", NullValueHandling = NullValueHandling.Ignore)] public WorkerPresenceMethod? Method { get; set; }
        [JsonProperty(PropertyName = "worker_presence_last_confirmed_date", NullValueHandling = NullValueHandling.Ignore)] public DateTime? WorkerPresenceLastConfirmedDate { get; set; }
        [JsonProperty(PropertyName = "confidence", NullValueHandling = NullValueHandling.Ignore)] public WorkerPresenceConfidence? Confidence { get; set; }
    }
}

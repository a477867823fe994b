/*
 * Carries the fields shared by road events: type, data source, road names, direction, relations,
 * texts and timestamps. WorkZoneRoadEvent and DetourRoadEvent both nest it under "core_details".
 * The two nullable timestamp setters keep null as null and otherwise store a UTC value, so callers
 * may pass local, UTC or unspecified times.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using ProtoBuf;
using BelteDex.JamLogic.Model.WZDx.Enum;

namespace BelteDex.JamLogic.Model.WZDx.v41
{
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class RoadEventCoreDetails
    {
        [JsonProperty(PropertyName = "event_type")]
        public EventType EventType { get; set; }

        [JsonProperty(PropertyName = "data_source_id")]
        public string DataSourceId { get; set; }

        /// <summary>
        /// A null list is left out of the JSON because of NullValueHandling.Ignore, while an empty
        /// list is still written as [].
        /// </summary>
        [JsonProperty(PropertyName = "road_names", NullValueHandling = NullValueHandling.Ignore)]
        public List<string> RoadNames { get; set; }

        [JsonProperty(PropertyName = "direction")]
        public DirectionV41 Direction { get; set; }

        [JsonProperty(PropertyName = "related_road_events", NullValueHandling = NullValueHandling.Ignore)]
        public List<RelatedRoadEvent> RelatedRoadEvents { get; set; }

        [JsonProperty(PropertyName = "relationship", NullValueHandling = NullValueHandling.Ignore)]
        public Relationship Relationship { get; set; }

        [JsonProperty(PropertyName = "name", NullValueHandling = NullValueHandling.Ignore)]
        public string Name { get; set; }

        [JsonProperty(PropertyName = "description", NullValueHandling = NullValueHandling.Ignore)]
        public string Description { get; set; }

        private DateTime? _creationDateTime;
        [JsonProperty(PropertyName = "creation_date", NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? CreationDateTime
        {
            get => _creationDateTime;
            // Null stays null. A Local value is shifted to UTC, so 09:00 local at UTC-5 becomes
            // 14:00 Utc. A Utc or Unspecified value keeps its ticks and gets Kind Utc.
            set => _creationDateTime = value is not null
                                            ? value.Value.Kind == DateTimeKind.Local ?
                                                value.Value.ToUniversalTime() :
                                                DateTime.SpecifyKind((DateTime)value, DateTimeKind.Utc) :
                                            null;
        }

        private DateTime? _updateDateTime;
        /// <summary>
        /// Unlike creation_date, this key has no NullValueHandling.Ignore, so a null update time is
        /// written as "update_date": null.
        /// </summary>
        [JsonProperty(PropertyName = "update_date")]
        public DateTime? UpdateDateTime
        {
            get => _updateDateTime;
            set => _updateDateTime = value is not null
                                            ? value.Value.Kind == DateTimeKind.Local ?
                                                value.Value.ToUniversalTime() :
                                                DateTime.SpecifyKind((DateTime)value, DateTimeKind.Utc) :
                                            null;
        }
    }
}

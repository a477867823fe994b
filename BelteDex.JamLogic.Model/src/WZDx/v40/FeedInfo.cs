/*
 * Describes the publisher-level metadata attached to a v4.0 road-event feed, mapping each property
 * to its snake_case JSON key for Newtonsoft and to implicit protobuf fields. The update timestamp
 * is not stored. It is read from the clock on every access, so each serialization stamps the
 * moment it runs.
 */
using Newtonsoft.Json;
using ProtoBuf;
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace BelteDex.JamLogic.Model.WZDx.v40
{
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class FeedInfo
    {
        [JsonProperty(PropertyName = "publisher")] public string Publisher { get; set; }
        [JsonProperty(PropertyName = "version")] public string VersionNo { get; set; }
        [JsonProperty(PropertyName = "license")] public string License { get; set; }

        [JsonProperty(PropertyName = "data_sources")]
        public List<FeedDataSource> DataSources { get; set; }

        [JsonProperty(PropertyName = "update_date")]
        public DateTime TimeStampUpdate { get { return DateTime.SpecifyKind(DateTime.UtcNow, DateTimeKind.Utc); } }

        [JsonProperty(PropertyName = "update_frequency")]
        public int UpdateFrequency { get; set; }

        [JsonProperty(PropertyName = "contact_name")]
        public string ContactName { get; set; }

        [JsonProperty(PropertyName = "contact_email")]

        public string ContactEmail { get; set; }

        /// <summary>
        /// Starts with an empty data source list so callers can add entries without a null check.
        /// </summary>
        public FeedInfo()
        {
            DataSources = new List<FeedDataSource>();
        }
    }
}

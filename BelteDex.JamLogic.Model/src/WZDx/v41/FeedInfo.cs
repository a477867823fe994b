/*
 * Describes the feed that publishes the road events: publisher, version, license, contact, update
 * frequency and data sources, plus an update timestamp produced when the object is serialized.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using ProtoBuf;

namespace BelteDex.JamLogic.Model.WZDx.v41
{
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class FeedInfo
    {
        public FeedInfo()
        {
            // Starting with an empty list makes "data_sources" serialize as [] rather than null
            // when no source is added.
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
        /// This property is get-only and computed on each read, so every serialization writes the
        /// current UTC time, and a value in incoming JSON has no setter to receive it.
        /// </summary>
        [JsonProperty(PropertyName = "update_date")]
        public DateTime TimeStampUpdate => DateTime.SpecifyKind(DateTime.UtcNow, DateTimeKind.Utc);

        [JsonProperty(PropertyName = "update_frequency")]
        public int UpdateFrequency { get; set; }

        [JsonProperty(PropertyName = "contact_name")]
        public string ContactName { get; set; }

        [JsonProperty(PropertyName = "contact_email")]
        public string ContactEmail { get; set; }
    }
}

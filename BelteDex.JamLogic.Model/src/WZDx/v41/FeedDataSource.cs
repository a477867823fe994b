/*
 * One data source entry in v4.1 feed metadata, naming the organization behind a data source id,
 * with optional update and contact details.
 */
using Newtonsoft.Json;
using ProtoBuf;
using System;

namespace BelteDex.JamLogic.Model.WZDx.v41
{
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
        /// Date and frequency have no per-property null handling, so the serializer's settings
        /// decide whether an unset value is written as null. The contact fields below are always
        /// dropped when null.
        /// </summary>
        [JsonProperty(PropertyName = "update_date")]
        public DateTime? UpdateDate { get; set; }

        [JsonProperty(PropertyName = "update_frequency")]
        public int? UpdateFrequency { get; set; }

        [JsonProperty(PropertyName = "contact_name", NullValueHandling = NullValueHandling.Ignore)]
        public string ContactName { get; set; }

        [JsonProperty(PropertyName = "contact_email", NullValueHandling = NullValueHandling.Ignore)]
        public string ContactEmail { get; set; }
    }
}

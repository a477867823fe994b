/*
 * Holds feed-level metadata: publisher, license, contact details, update frequency and the list of
 * data sources, which the constructor starts empty. The version is fixed at 3.1.
 */
using Newtonsoft.Json;
using ProtoBuf;

namespace BelteDex.JamLogic.Model.WZDx.v31;

[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class RoadEventFeedInfo
{
    public RoadEventFeedInfo()
    {
        DataSources = new List<RoadEventDataSource>();
    }

    [JsonProperty(PropertyName = "publisher")]
    public string Publisher { get; set; }

    [JsonProperty(PropertyName = "version")]
    public string VersionNo => "3.1";

    [JsonProperty(PropertyName = "license")]
    public string License { get; set; }

    [JsonProperty(PropertyName = "data_sources")]
    public List<RoadEventDataSource> DataSources { get; set; }

    /// <summary>
    /// Computed on every read, so each serialization stamps the current UTC time rather than a
    /// stored value.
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

/*
 * Describes one source of road event data in the feed, tied to the RoadEventFeedInfo that lists
 * it. Protobuf deserialization skips the constructor, so objects rebuilt from binary have no
 * parent reference. JSON output adds two fixed descriptive strings that are not part of the binary
 * contract.
 */
using Newtonsoft.Json;
using ProtoBuf;
using BelteDex.JamLogic.Model.WZDx.Enum;

namespace BelteDex.JamLogic.Model.WZDx.v31;

[ProtoContract(ImplicitFields = ImplicitFields.AllPublic, SkipConstructor = true)]
public class RoadEventDataSource
{
    /// <summary>
    /// Private, so neither the implicit protobuf contract nor the default JSON settings include it.
    /// It stays null for instances built by protobuf.
    /// </summary>
    private RoadEventFeedInfo _parent;

    public RoadEventDataSource(RoadEventFeedInfo parent)
    {
        _parent = parent;
    }

    [JsonProperty(PropertyName = "data_source_id")]
    public string DataSourceId { get; set; }

    [JsonProperty(PropertyName = "organization_name")]
    public string OrganizationName { get; set; }

    [JsonProperty(PropertyName = "location_method")]
    public LocationMethod LocationMethod { get; set; }

    [JsonProperty(PropertyName = "update_date")]
    public DateTime? UpdateDate { get; set; }

    [JsonProperty(PropertyName = "update_frequency")]
    public int? UpdateFrequency { get; set; }

    [JsonProperty(PropertyName = "contact_name", NullValueHandling = NullValueHandling.Ignore)]
    public string ContactName { get; set; }

    [JsonProperty(PropertyName = "contact_email", NullValueHandling = NullValueHandling.Ignore)]
    public string ContactEmail { get; set; }

    /// <summary>
    /// Fixed text emitted for every data source; there is no setter, so the binary contract leaves
    /// it out.
    /// </summary>
    [ProtoIgnore]
    [JsonProperty(PropertyName = "location_verify_method")]
    public string LocationVerifyMethod { get => "GPS precise to a few meters"; }

    /// <summary>
    /// Constant like LocationVerifyMethod, and likewise kept out of the binary contract.
    /// </summary>
    [ProtoIgnore]
    [JsonProperty(PropertyName = "lrs_type")]
    public string LrsType { get => "Roadway milemarkers"; }

    [JsonProperty(PropertyName = "lrs_url", NullValueHandling = NullValueHandling.Ignore)]
    public string LrsUrl { get; set; }
}

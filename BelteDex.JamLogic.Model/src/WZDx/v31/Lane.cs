/*
 * Describes one lane affected by a road event: its order, type, status, optional number and
 * restrictions, mapped to snake_case JSON names.
 */
using Newtonsoft.Json;
using ProtoBuf;
using BelteDex.JamLogic.Model.WZDx.Enum;

namespace BelteDex.JamLogic.Model.WZDx.v31;

[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class Lane
{
    [JsonProperty(PropertyName = "order")]
    public int Order { get; set; }

    [JsonProperty(PropertyName = "type")]
    public LaneTypeV20 LaneType { get; set; }

    [JsonProperty(PropertyName = "status")]
    public LaneStatus LaneStatus { get; set; }

    [JsonProperty(PropertyName = "lane_number")]
    public int? LaneNumber { get; set; }

    /// <summary>
    /// When LaneRestrictions is null, the restrictions key is left out of the JSON instead of being
    /// written as null.
    /// </summary>
    [JsonProperty(PropertyName = "restrictions", NullValueHandling = NullValueHandling.Ignore)]
    public List<LaneRestriction> LaneRestrictions { get; set; }
}

/*
 * Represents a single restriction on a lane: a restriction kind with an optional numeric value and
 * unit, both left out of the JSON when null.
 */
using Newtonsoft.Json;
using ProtoBuf;
using BelteDex.JamLogic.Model.WZDx.Enum;

namespace BelteDex.JamLogic.Model.WZDx.v31;

[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class LaneRestriction
{
    [JsonProperty(PropertyName = "restriction_type")]
    public RestrictionTypeV31 RestrictionType { get; set; }

    [JsonProperty(PropertyName = "restriction_value", NullValueHandling = NullValueHandling.Ignore)]
    public double? RestrictionValue { get; set; }

    [JsonProperty(PropertyName = "restriction_units", NullValueHandling = NullValueHandling.Ignore)]
    public UnitOfMeasurement? RestrictionUnit { get; set; }
}

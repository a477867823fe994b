/*
 * One restriction on a road event or lane: its type plus an optional numeric value and unit, such
 * as a value of 3.5 with its unit. Value and unit are each dropped when null.
 */
using Newtonsoft.Json;
using BelteDex.JamLogic.Model.WZDx.Enum;
using ProtoBuf;

namespace BelteDex.JamLogic.Model.WZDx.v41
{ 
  [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class Restriction
    {
        [JsonProperty(PropertyName = "type")]
        public RestrictionTypeV41 RestrictionType { get; set; }

        [JsonProperty(PropertyName = "value", NullValueHandling = NullValueHandling.Ignore)]
        public double? RestrictionValue { get; set; }
        [JsonProperty(PropertyName = "unit", NullValueHandling = NullValueHandling.Ignore)]
        public UnitOfMeasurement? RestrictionUnit { get; set; }
    }
}

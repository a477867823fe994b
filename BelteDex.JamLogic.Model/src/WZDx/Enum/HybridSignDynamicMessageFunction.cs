/*
 * What the dynamic message part of a WZDx hybrid sign shows: a speed limit, a travel time or
 * something else.
 */
using Newtonsoft.Json;
using System.Runtime.Serialization;

namespace BelteDex.JamLogic.Model.WZDx.Enum
{
    [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
    public enum HybridSignDynamicMessageFunction
    {
        [EnumMember(Value = "speed-limit")]
        SpeedLimit,

        [EnumMember(Value = "travel-time")]
        TravelTime,

        [EnumMember(Value = "other")]
        Other
    }
}

/*
 * Lifecycle states of a WZDx road event, serialized as lowercase strings; Planned is value 0 and
 * so is the default for an unset field.
 */
using Newtonsoft.Json;
using System.Runtime.Serialization;

namespace BelteDex.JamLogic.Model.WZDx.Enum
{
    [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
    public enum EventStatus
    {
        [EnumMember(Value = "planned")]
        Planned,

        [EnumMember(Value = "pending")]
        Pending,

        [EnumMember(Value = "active")]
        Active,

        [EnumMember(Value = "cancelled")]
        Cancelled,

        [EnumMember(Value = "completed")]
        Completed
    }
}

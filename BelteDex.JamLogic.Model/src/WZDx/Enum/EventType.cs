/*
 * WZDx road event kinds; the member Workzone serializes with a hyphen as "work-zone".
 */
using Newtonsoft.Json;
using System.Runtime.Serialization;

namespace BelteDex.JamLogic.Model.WZDx.Enum
{
    [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
    public enum EventType
    {
        [EnumMember(Value = "work-zone")]
        Workzone,

        [EnumMember(Value = "detour")]
        Detour,

        [EnumMember(Value = "restriction")]
        Restriction
    }
}

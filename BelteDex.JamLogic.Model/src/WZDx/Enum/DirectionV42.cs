/*
 * WZDx 4.2 travel directions as JSON strings, with inner-loop and outer-loop added.
 */
using Newtonsoft.Json;
using System.Runtime.Serialization;

namespace BelteDex.JamLogic.Model.WZDx.Enum
{
    [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
    public enum DirectionV42
    {
        [EnumMember(Value = "northbound")]
        Northbound,

        [EnumMember(Value = "eastbound")]
        Eastbound,

        [EnumMember(Value = "southbound")]
        Southbound,

        [EnumMember(Value = "westbound")]
        Westbound,

        /// <summary>
        /// The loop members push Undefined to 6 and Unknown to 7, up from 4 and 5 in DirectionV41,
        /// so integer casts between the versions misalign.
        /// </summary>
        [EnumMember(Value = "inner-loop")]
        InnerLoop,

        [EnumMember(Value = "outer-loop")]
        OuterLoop,

        [EnumMember(Value = "undefined")]
        Undefined,

        [EnumMember(Value = "unknown")]
        Unknown
    }
}

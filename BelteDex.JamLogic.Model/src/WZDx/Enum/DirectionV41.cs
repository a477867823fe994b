/*
 * WZDx 4.1 travel directions; the strings and order match DirectionV40, so both enums use values 0
 * to 5 for the same directions.
 */
using Newtonsoft.Json;
using System.Runtime.Serialization;

namespace BelteDex.JamLogic.Model.WZDx.Enum
{
    [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
    public enum DirectionV41
    {
        [EnumMember(Value = "northbound")]
        Northbound,

        [EnumMember(Value = "eastbound")]
        Eastbound,

        [EnumMember(Value = "southbound")]
        Southbound,

        [EnumMember(Value = "westbound")]
        Westbound,

        //these are not conformant to the WZDx specification
        [EnumMember(Value = "undefined")]
        Undefined,

        /// <summary>
        /// Unlike in DirectionV40, the member names have no NonConform suffix, but the serialized
        /// strings are the same.
        /// </summary>
        [EnumMember(Value = "unknown")]
        Unknown
    }
}

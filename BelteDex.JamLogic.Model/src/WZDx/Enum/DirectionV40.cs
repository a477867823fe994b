/*
 * WZDx 4.0 travel directions mapped to lowercase JSON strings; the default value 0 is Northbound.
 */
using Newtonsoft.Json;
using System.Runtime.Serialization;

namespace BelteDex.JamLogic.Model.WZDx.Enum
{
    [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
    public enum DirectionV40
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
        UndefinedNonConform,

        /// <summary>
        /// The C# names carry a NonConform suffix, but the JSON strings stay plain "undefined" and
        /// "unknown".
        /// </summary>
        [EnumMember(Value = "unknown")]
        UnknownNonConform
    }
}

/*
 * WZDx 4.1 marked location kinds: the nine from MarkedLocationTypeV40 with the same values, plus
 * four appended ones.
 */
using Newtonsoft.Json;
using System.Runtime.Serialization;

namespace BelteDex.JamLogic.Model.WZDx.Enum
{
    [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
    public enum MarkedLocationTypeV41
    {
        [EnumMember(Value = "afad")]
        Afad,

        [EnumMember(Value = "flagger")]
        Flagger,

        [EnumMember(Value = "lane-shift")]
        LaneShift,

        [EnumMember(Value = "lane-closure")]
        LaneClosure,

        [EnumMember(Value = "temporary-traffic-signal")]
        TemporaryTrafficSignal,

        [EnumMember(Value = "road-event-start")]
        RoadEventStart,

        [EnumMember(Value = "road-event-end")]
        RoadEventEnd,

        /// <summary>
        /// MarkedLocationTypeV42 renumbers from WorkZoneStart onward, so a V41 value such as
        /// Delineator at 12 means RoadClosure in V42.
        /// </summary>
        [EnumMember(Value = "work-zone-start")]
        WorkZoneStart,

        [EnumMember(Value = "work-zone-end")]
        WorkZoneEnd,

        /// <summary>
        /// The appended members run from PersonalDevice at 9 to Delineator at 12.
        /// </summary>
        [EnumMember(Value = "personal-device")]
        PersonalDevice,

        [EnumMember(Value = "ramp-closure")]
        RampClosure,

        [EnumMember(Value = "road-closure")]
        RoadClosure,

        [EnumMember(Value = "delineator")]
        Delineator
    }
}

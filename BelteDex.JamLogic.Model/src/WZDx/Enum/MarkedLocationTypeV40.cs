/*
 * WZDx 4.0 kinds of marked locations, such as flaggers, lane closures, and the start and end
 * points of events and work zones.
 */
using Newtonsoft.Json;
using System.Runtime.Serialization;

namespace BelteDex.JamLogic.Model.WZDx.Enum
{
    [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
    public enum MarkedLocationTypeV40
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

        [EnumMember(Value = "work-zone-start")]
        WorkZoneStart,

        /// <summary>
        /// WorkZoneEnd is value 8; MarkedLocationTypeV41 keeps values 0 to 8 and appends its new
        /// kinds after this one.
        /// </summary>
        [EnumMember(Value = "work-zone-end")]
        WorkZoneEnd
    }
}

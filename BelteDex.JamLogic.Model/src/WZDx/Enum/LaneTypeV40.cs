/*
 * WZDx 4.0 lane types as hyphenated lowercase strings, ranging from general travel lanes to ramps,
 * shoulders and medians.
 */
using Newtonsoft.Json;
using System.Runtime.Serialization;

namespace BelteDex.JamLogic.Model.WZDx.Enum
{
    [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
    public enum LaneTypeV40
    {
        [EnumMember(Value = "general")]
        General,

        [EnumMember(Value = "exit-lane")]
        ExitLane,

        [EnumMember(Value = "exit-ramp")]
        ExitRamp,

        [EnumMember(Value = "entrance-lane")]
        EntranceLane,

        [EnumMember(Value = "entrance-ramp")]
        EntranceRamp,

        [EnumMember(Value = "sidewalk")]
        Sidewalk,

        [EnumMember(Value = "bike-lane")]
        BikeLane,

        [EnumMember(Value = "shoulder")]
        Shoulder,

        [EnumMember(Value = "parking")]
        Parking,

        [EnumMember(Value = "median")]
        Median,

        /// <summary>
        /// CenterLeftTurnLane is value 10 here but 11 in LaneTypeV41, which inserts
        /// TwoWayCenterTurnLane before it, so integers can't be cast between the versions.
        /// </summary>
        [EnumMember(Value = "center-left-turn-lane")]
        CenterLeftTurnLane
    }
}

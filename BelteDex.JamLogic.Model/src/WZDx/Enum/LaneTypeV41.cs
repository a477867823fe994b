/*
 * WZDx 4.1 lane types, with the same strings as LaneTypeV40 plus two-way-center-turn-lane; General
 * is value 0 and the default.
 */
using Newtonsoft.Json;
using System.Runtime.Serialization;

namespace BelteDex.JamLogic.Model.WZDx.Enum
{
    [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
    public enum LaneTypeV41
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
        /// Because it is placed before CenterLeftTurnLane, this member takes 10 and
        /// CenterLeftTurnLane moves to 11; General through Median keep values 0 to 9 in both
        /// versions.
        /// </summary>
        [EnumMember(Value = "two-way-center-turn-lane")]
        TwoWayCenterTurnLane,

        [EnumMember(Value = "center-left-turn-lane")]
        CenterLeftTurnLane
    }
}

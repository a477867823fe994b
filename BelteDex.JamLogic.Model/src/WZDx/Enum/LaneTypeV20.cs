/*
 * Names lane kinds for JSON through Newtonsoft's StringEnumConverter, which writes each member's
 * EnumMember text instead of its number, so RightSecondExitRamp goes out as
 * "right-second-exit-ramp" and that text reads back to the same member. Member numbers stay
 * implicit, running from LeftLane at 0 in declared order.
 */
using Newtonsoft.Json;
using System.Runtime.Serialization;

namespace BelteDex.JamLogic.Model.WZDx.Enum
{
    /// <summary>
    /// A member with an EnumMember value is written as that hyphenated text.
    /// </summary>
    [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
    public enum LaneTypeV20
    {
        /* Here for backwards-compatibility */
        [EnumMember(Value = "left-lane")]
        LeftLane,

        /// <summary>
        /// Sides are separate members: "right-lane" and "left-lane" each read back only to their
        /// own member, and the middle and center kinds below are also distinct texts.
        /// </summary>
        [EnumMember(Value = "right-lane")]
        RightLane,

        [EnumMember(Value = "middle-lane")]
        MiddleLane,

        [EnumMember(Value = "center-lane")]
        CenterLane,

        [EnumMember(Value = "lane")]
        Lane,

        [EnumMember(Value = "right-turning-lane")]
        RightTurningLane,

        [EnumMember(Value = "left-turning-lane")]
        LeftTurningLane,

        [EnumMember(Value = "right-exit-lane")]
        RightExitLane,

        [EnumMember(Value = "left-exit-lane")]
        LeftExitLane,

        [EnumMember(Value = "right-merging-lane")]
        RightMergingLane,

        [EnumMember(Value = "left-merging-lane")]
        LeftMergingLane,

        [EnumMember(Value = "right-exit-ramp")]
        RightExitRamp,

        [EnumMember(Value = "right-second-exit-ramp")]
        RightSecondExitRamp,

        [EnumMember(Value = "right-entrance-ramp")]
        RightEntranceRamp,

        [EnumMember(Value = "right-second-entrance-ramp")]
        RightSecondEntranceRamp,

        [EnumMember(Value = "left-exit-ramp")]
        LeftExitRamp,

        [EnumMember(Value = "left-second-exit-ramp")]
        LeftSecondExitRamp,

        [EnumMember(Value = "left-entrance-ramp")]
        LeftEntranceRamp,

        [EnumMember(Value = "left-second-entrance-ramp")]
        LeftSecondEntranceRamp,

        [EnumMember(Value = "sidewalk")]
        Sidewalk,

        [EnumMember(Value = "bike-lane")]
        BikeLane,

        /// <summary>
        /// Shoulder is the kind with no side; RightShoulder and LeftShoulder follow as members with
        /// their own texts.
        /// </summary>
        [EnumMember(Value = "shoulder")]
        Shoulder,

        [EnumMember(Value = "right-shoulder")]
        RightShoulder,

        [EnumMember(Value = "left-shoulder")]
        LeftShoulder,

        [EnumMember(Value = "hov-lane")]
        HovLane,

        [EnumMember(Value = "alternate-flow-lane")]
        AlternateFlowLane,

        /// <summary>
        /// CenterLeftTurnLane ("center-left-turn-lane") and TwoWayCenterTurnLane at the end are
        /// different texts, so the JSON must name the exact one.
        /// </summary>
        [EnumMember(Value = "center-left-turn-lane")]
        CenterLeftTurnLane,

        [EnumMember(Value = "reversible-lane")]
        ReversibleLane,

        [EnumMember(Value = "outside")]
        Outside,

        [EnumMember(Value = "inside")]
        Inside,

        /// <summary>
        /// Parking, Median and TwoWayCenterTurnLane carry EnumMember values, so StringEnumConverter
        /// writes them as hyphenated lower-case text.
        /// </summary>
        [EnumMember(Value = "parking")]
        Parking,

        [EnumMember(Value = "median")]
        Median,

        /// <summary>
        /// TwoWayCenterTurnLane is number 32 as the last member; adding members after it keeps
        /// every earlier number, while inserting above shifts them.
        /// </summary>
        [EnumMember(Value = "two-way-center-turn-lane")]
        TwoWayCenterTurnLane
    }
}

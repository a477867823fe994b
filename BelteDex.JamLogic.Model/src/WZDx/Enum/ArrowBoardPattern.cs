/*
 * Lists the WZDx arrow board patterns; Newtonsoft's StringEnumConverter writes each member as the
 * string in its EnumMember attribute rather than as a number.
 */
using Newtonsoft.Json;
using System.Runtime.Serialization;

namespace BelteDex.JamLogic.Model.WZDx.Enum
{
    /// <summary>
    /// Without this converter Json.NET would write the member's integer position, for example 18
    /// for Unknown, instead of its string.
    /// </summary>
    [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
    public enum ArrowBoardPattern
    {
        /// <summary>
        /// As the first member, Blank has value 0, so an unassigned ArrowBoardPattern field
        /// serializes as "blank".
        /// </summary>
        [EnumMember(Value = "blank")]
        Blank,

        [EnumMember(Value = "right-arrow-static")]
        RightArrowStatic,

        [EnumMember(Value = "right-arrow-flashing")]
        RightArrowFlashing,

        [EnumMember(Value = "right-arrow-sequential")]
        RightArrowSequential,

        [EnumMember(Value = "right-chevron-static")]
        RightChevronStatic,

        [EnumMember(Value = "right-chevron-flashing")]
        RightChevronFlashing,

        [EnumMember(Value = "right-chevron-sequential")]
        RightChevronSequential,

        [EnumMember(Value = "left-arrow-static")]
        LeftArrowStatic,

        [EnumMember(Value = "left-arrow-flashing")]
        LeftArrowFlashing,

        [EnumMember(Value = "left-arrow-sequential")]
        LeftArrowSequential,

        [EnumMember(Value = "left-chevron-static")]
        LeftChevronStatic,

        [EnumMember(Value = "left-chevron-flashing")]
        LeftChevronFlashing,

        [EnumMember(Value = "left-chevron-sequential")]
        LeftChevronSequential,

        /// <summary>
        /// Bidirectional patterns come only in static and flashing forms; there is no sequential
        /// one.
        /// </summary>
        [EnumMember(Value = "bidirectional-arrow-static")]
        BidirectionalArrowStatic,

        [EnumMember(Value = "bidirectional-arrow-flashing")]
        BidirectionalArrowFlashing,

        [EnumMember(Value = "line-flashing")]
        LineFlashing,

        [EnumMember(Value = "diamonds-alternating")]
        DiamondsAlternating,

        [EnumMember(Value = "four-corners-flashing")]
        FourCornersFlashing,

        /// <summary>
        /// Unknown is last, so adding a pattern before it moves its value up from 18.
        /// </summary>
        [EnumMember(Value = "unknown")]
        Unknown
    }
}

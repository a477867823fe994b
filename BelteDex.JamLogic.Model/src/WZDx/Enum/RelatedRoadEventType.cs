/*
 * Ways one WZDx road event links to another: its place in a sequence, repeat occurrences, related
 * work zones or detours, plus two moving-operation kinds.
 */
using Newtonsoft.Json;
using System.Runtime.Serialization;

namespace BelteDex.JamLogic.Model.WZDx.Enum
{
    [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
    public enum RelatedRoadEventType
    {
        [EnumMember(Value = "first-in-sequence")]
        FirstInSequence,

        [EnumMember(Value = "next-in-sequence")]
        NextInSequence,

        [EnumMember(Value = "first-occurrence")]
        FirstOccurrence,

        [EnumMember(Value = "next-occurrence")]
        NextOccurrence,

        [EnumMember(Value = "related-work-zone")]
        RelatedWorkZone,

        [EnumMember(Value = "related-detour")]
        RelatedDetour,

        // planned-moving-operation and active-moving-operation are not conformant to the WZDx specification
        [EnumMember(Value = "planned-moving-operation")]
        PlannedMovingOperation,

        /// <summary>
        /// The moving-operation members come after the six WZDx ones, at values 6 and 7, so
        /// FirstInSequence through RelatedDetour keep values 0 to 5.
        /// </summary>
        [EnumMember(Value = "active-moving-operation")]
        ActiveMovingOperation
    }
}

/*
 * States a WZDx lane can be in, from open or closed to shifts, merges and alternating flow,
 * written as hyphenated strings; Open is value 0, so an unset status serializes as "open".
 */
using Newtonsoft.Json;
using System.Runtime.Serialization;

namespace BelteDex.JamLogic.Model.WZDx.Enum
{
    [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
    public enum LaneStatus
    {
        [EnumMember(Value = "open")]
        Open,

        [EnumMember(Value = "closed")]
        Closed,

        [EnumMember(Value = "shift-left")]
        ShiftLeft,

        [EnumMember(Value = "shift-right")]
        ShiftRight,

        [EnumMember(Value = "merge-left")]
        MergeLeft,

        [EnumMember(Value = "merge-right")]
        MergeRight,

        [EnumMember(Value = "alternating-flow")]
        AlternatingFlow
    }
}

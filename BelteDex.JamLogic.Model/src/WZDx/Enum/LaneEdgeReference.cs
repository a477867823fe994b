/*
 * Right or left lane edge reference as WZDx strings, with Unknown as a third choice.
 */
using Newtonsoft.Json;
using System.Runtime.Serialization;

namespace BelteDex.JamLogic.Model.WZDx.Enum
{
    [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
    public enum LaneEdgeReference
    {
        [EnumMember(Value = "right")]
        Right,

        [EnumMember(Value = "left")]
        Left,

        [EnumMember(Value = "")]
        Unknown
    }
}

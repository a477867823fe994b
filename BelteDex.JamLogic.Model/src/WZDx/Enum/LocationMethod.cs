/*
 * How a WZDx road event's location was determined, whether by channel devices, signs, junctions,
 * other means or unknown, serialized as hyphenated strings; ChannelDeviceMethod is value 0 and the
 * default.
 */
using Newtonsoft.Json;
using System.Runtime.Serialization;

namespace BelteDex.JamLogic.Model.WZDx.Enum
{
    [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
    public enum LocationMethod
    {
        [EnumMember(Value = "channel-device-method")]
        ChannelDeviceMethod,

        [EnumMember(Value = "sign-method")]
        SignMethod,

        [EnumMember(Value = "junction-method")]
        JunctionMethod,

        [EnumMember(Value = "other")]
        Other,

        [EnumMember(Value = "unknown")]
        Unknown
    }
}

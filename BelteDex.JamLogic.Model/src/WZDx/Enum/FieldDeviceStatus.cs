/*
 * Health states reported for a WZDx field device; Ok is value 0, so an unset status serializes as
 * "ok".
 */
using Newtonsoft.Json;
using System.Runtime.Serialization;

namespace BelteDex.JamLogic.Model.WZDx.Enum
{
    [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
    public enum FieldDeviceStatus
    {
        [EnumMember(Value = "ok")]
        Ok,

        [EnumMember(Value = "warning")]
        Warning,

        [EnumMember(Value = "error")]
        Error,

        [EnumMember(Value = "unknown")]
        Unknown
    }
}

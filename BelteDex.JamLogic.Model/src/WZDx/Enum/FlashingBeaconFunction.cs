/*
 * Purposes a WZDx flashing beacon can serve, serialized as hyphenated strings; VehicleEntering is
 * value 0 and the default.
 */
using Newtonsoft.Json;
using System.Runtime.Serialization;

namespace BelteDex.JamLogic.Model.WZDx.Enum
{
    [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
    public enum FlashingBeaconFunction
    {
        [EnumMember(Value = "vehicle-entering")]
        VehicleEntering,

        [EnumMember(Value = "queue-warning")]
        QueueWarning,

        [EnumMember(Value = "reduced-speed")]
        ReducedSpeed,

        [EnumMember(Value = "workers-present")]
        WorkersPresent
    }
}

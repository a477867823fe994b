/*
 * Kinds of WZDx 4.0 field devices, written as hyphenated lowercase strings through
 * StringEnumConverter.
 */
using Newtonsoft.Json;
using System.Runtime.Serialization;

namespace BelteDex.JamLogic.Model.WZDx.Enum
{
    [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
    public enum FieldDeviceTypeV40
    {
        [EnumMember(Value = "arrow-board")]
        ArrowBoard,

        [EnumMember(Value = "camera")]
        Camera,

        [EnumMember(Value = "dynamic-message-sign")]
        DynamicMessageSign,

        [EnumMember(Value = "flashing-beacon")]
        FlashingBeacon,

        [EnumMember(Value = "hybrid-sign")]
        HybridSign,

        [EnumMember(Value = "location-marker")]
        LocationMarker,

        /// <summary>
        /// TrafficSensor is last, at value 6; FieldDeviceTypeV41 keeps values 0 to 6 the same and
        /// appends TrafficSignal as 7.
        /// </summary>
        [EnumMember(Value = "traffic-sensor")]
        TrafficSensor
    }
}

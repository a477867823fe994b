/*
 * Kinds of WZDx 4.1 field devices; the first seven members match FieldDeviceTypeV40 in name,
 * string and value.
 */
using Newtonsoft.Json;
using System.Runtime.Serialization;

namespace BelteDex.JamLogic.Model.WZDx.Enum
{
    [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
    public enum FieldDeviceTypeV41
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

        [EnumMember(Value = "traffic-sensor")]
        TrafficSensor,

        /// <summary>
        /// TrafficSignal is appended last, so it takes value 7, which has no named counterpart in
        /// FieldDeviceTypeV40; casting 7 to that enum gives an unnamed value.
        /// </summary>
        [EnumMember(Value = "traffic-signal")]
        TrafficSignal
    }
}

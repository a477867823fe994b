/*
 * Field device record for a flashing beacon: core details, its function, and an optional flashing
 * state and sign text.
 */
using Newtonsoft.Json;
using ProtoBuf;
using BelteDex.JamLogic.Model.WZDx.Enum;

namespace BelteDex.JamLogic.Model.WZDx.v41
{
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class FlashingBeacon
    {
        [JsonProperty(PropertyName = "core_details")]
        public FieldDeviceCoreDetails CoreDetails { get; set; }

        [JsonProperty(PropertyName = "function")]
        public BelteDex.JamLogic.Model.WZDx.Enum.FlashingBeaconFunction Function { get; set; }

        /// <summary>
        /// Null leaves the state unreported and omits the key, while false states the beacon is not
        /// flashing.
        /// </summary>
        [JsonProperty(PropertyName = "is_flashing", NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsFlashing { get; set; }

        [JsonProperty(PropertyName = "sign_text", NullValueHandling = NullValueHandling.Ignore)]
        public string SignText { get; set; }
    }
}

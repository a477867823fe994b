/*
 * Field device record for a hybrid sign that pairs a static face with a dynamic message part. It
 * carries core details, what the dynamic part is used for, and optional text for each part.
 */
using Newtonsoft.Json;
using ProtoBuf;
using BelteDex.JamLogic.Model.WZDx.Enum;

namespace BelteDex.JamLogic.Model.WZDx.v41
{
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class HybridSign
    {
        [JsonProperty(PropertyName = "core_details")]
        public FieldDeviceCoreDetails CoreDetails { get; set; }

        [JsonProperty(PropertyName = "dynamic_message_function")]
        public HybridSignDynamicMessageFunction DynamicMessageFunction { get; set; }

        [JsonProperty(PropertyName = "dynamic_message_text", NullValueHandling = NullValueHandling.Ignore)]
        public string DynamicMessageText { get; set; }

        [JsonProperty(PropertyName = "static_sign_text", NullValueHandling = NullValueHandling.Ignore)]
        public string StaticSignText { get; set; }
    }
}

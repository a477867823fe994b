/*
 * Field device record for a dynamic message sign: shared core details plus the sign's message,
 * carried as one string under message_multi_string.
 */
using Newtonsoft.Json;
using ProtoBuf;

namespace BelteDex.JamLogic.Model.WZDx.v41
{
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class DynamicMessageSign
    {
        [JsonProperty(PropertyName = "core_details")]
        public FieldDeviceCoreDetails CoreDetails { get; set; }

        [JsonProperty(PropertyName = "message_multi_string")]
        public string MssageMultiString { get; set; }
    }
}

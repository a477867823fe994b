/*
 * Field device record for an arrow board: shared core details, the displayed pattern and an
 * optional transport-position flag.
 */
using Newtonsoft.Json;
using ProtoBuf;

namespace BelteDex.JamLogic.Model.WZDx.v41
{
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class ArrowBoard
    {
        [JsonProperty(PropertyName = "core_details")]
        public FieldDeviceCoreDetails CoreDetails { get; set; }

        [JsonProperty(PropertyName = "pattern")]
        public BelteDex.JamLogic.Model.WZDx.Enum.ArrowBoardPattern Pattern { get; set; }

        /// <summary>
        /// Null means unknown and drops the key from JSON, while false is written.
        /// </summary>
        [JsonProperty(PropertyName = "is_in_transport_position", NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsInTransportPosition { get; set; }
    }
}

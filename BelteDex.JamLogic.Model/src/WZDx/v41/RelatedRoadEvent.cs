/*
 * Link from one road event to another by id, with a type saying how the two relate.
 */
using Newtonsoft.Json;
using BelteDex.JamLogic.Model.WZDx.Enum;
using ProtoBuf;

namespace BelteDex.JamLogic.Model.WZDx.v41
{
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class RelatedRoadEvent
    {
        [JsonProperty(PropertyName = "type")]
        public RelatedRoadEventType Type { get; set; }

        [JsonProperty(PropertyName = "id")]
        public string Id { get; set; }
    }
}

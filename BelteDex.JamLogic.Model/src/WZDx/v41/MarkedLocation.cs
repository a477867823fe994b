/*
 * One location a marker identifies, given by a type from the v4.1 enum and, when known, the id of
 * the road event it belongs to. A null id is omitted.
 */
using Newtonsoft.Json;
using ProtoBuf;
using BelteDex.JamLogic.Model.WZDx.Enum;

namespace BelteDex.JamLogic.Model.WZDx.v41
{
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class MarkedLocation
    {
        [JsonProperty(PropertyName = "type")]
        public BelteDex.JamLogic.Model.WZDx.Enum.MarkedLocationTypeV41 Type { get; set; }

        [JsonProperty(PropertyName = "road_event_id", NullValueHandling = NullValueHandling.Ignore)]
        public string RoadEventId { get; set; }
    }
}

/*
 * Road event describing restrictions rather than work: core event details plus optional road-wide
 * restrictions and optional per-lane data, each omitted from JSON when null.
 */
using Newtonsoft.Json;
using ProtoBuf;
using System.Collections.Generic;

namespace BelteDex.JamLogic.Model.WZDx.v41
{
   [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class RestrictionRoadEvent
    {
        [JsonProperty(PropertyName = "core_details")]
        public RoadEventCoreDetails CoreDetails { get; set; }

        [JsonProperty(PropertyName = "restrictions", NullValueHandling = NullValueHandling.Ignore)]
        public List<Restriction> Restrictions { get; set; }

        [JsonProperty(PropertyName = "lanes", NullValueHandling = NullValueHandling.Ignore)]
        public List<Lane> Lanes { get; set; }
    }
}

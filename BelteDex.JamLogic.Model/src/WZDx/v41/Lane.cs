/*
 * Describes one lane of a road event: its order, type, status and optional restrictions that apply
 * to that lane alone.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using BelteDex.JamLogic.Model.WZDx.Enum;
using ProtoBuf;

namespace BelteDex.JamLogic.Model.WZDx.v41
{
  [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
  public class Lane
    {
        /// <summary>
        /// Position of the lane across the roadway. As a non-nullable int it is always written, as
        /// 0 when unset.
        /// </summary>
        [JsonProperty(PropertyName = "order")]
        public int Order { get; set; }

        [JsonProperty(PropertyName = "type")]
        public LaneTypeV41 Type { get; set; }

        [JsonProperty(PropertyName = "status")]
        public LaneStatus Status { get; set; }

        [JsonProperty(PropertyName = "restrictions", NullValueHandling = NullValueHandling.Ignore)]
        public List<Restriction> Restrictions { get; set; }
    }
}

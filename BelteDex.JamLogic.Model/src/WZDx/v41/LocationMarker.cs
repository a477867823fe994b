/*
 * Field device record for a marker placed at notable points, holding core details and the list of
 * locations it marks. Each location can be tied to a road event id.
 */
using Newtonsoft.Json;
using ProtoBuf;
using System.Collections.Generic;

namespace BelteDex.JamLogic.Model.WZDx.v41
{
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class LocationMarker
    {
        [JsonProperty(PropertyName = "core_details")]
        public FieldDeviceCoreDetails CoreDetails { get; set; }

        [JsonProperty(PropertyName = "marked_locations")]
        public List<MarkedLocation> MarkedLocations { get; set; }
    }
}

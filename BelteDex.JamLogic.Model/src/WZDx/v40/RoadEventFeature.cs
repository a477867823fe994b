/*
 * Represents one GeoJSON Feature in the v4.0 work zone feed: an id, a road event as its
 * properties, and its geometry. The type member is fixed to the string "Feature".
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System.Collections.Generic;
using BelteDex.JamLogic.Model.WZDx.Enum;
using BelteDex.JamLogic.Model.WZDx;
using ProtoBuf;

namespace BelteDex.JamLogic.Model.WZDx.v40
{

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class RoadEventFeature
    {

        [JsonProperty(PropertyName = "id")]
        public string Id { get; set; }


        [JsonProperty(PropertyName = "type")]
        public string Feature { get { return "Feature"; } }

        [JsonProperty(PropertyName = "properties")]
        public WorkZoneRoadEvent RoadEvent { get; set; }

        [JsonProperty(PropertyName = "geometry")]
        public Geometry Geometry { get; set; }

        /// <summary>
        /// When left null, the bounding box is omitted from JSON output.
        /// </summary>
        [JsonProperty(PropertyName = "bbox", NullValueHandling = NullValueHandling.Ignore)]
        public List<double> BoundingBox { get; set; }
    }
}

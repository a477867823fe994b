/*
 * Wraps one WorkZoneRoadEvent as a GeoJSON Feature: the event goes under "properties", its shape
 * under "geometry", and the optional "bbox" is omitted when null.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using ProtoBuf;

namespace BelteDex.JamLogic.Model.WZDx.v41
{
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class RoadEventFeature
    {
        [JsonProperty(PropertyName = "id")]
        public string Id { get; set; }

        /// <summary>
        /// This is a get-only constant, so every feature serializes with type "Feature" whatever
        /// the input.
        /// </summary>
        [JsonProperty(PropertyName = "type")]
        public string Feature { get { return "Feature"; } }

        [JsonProperty(PropertyName = "properties")]
        public WorkZoneRoadEvent RoadEvent { get; set; }

        [JsonProperty(PropertyName = "geometry")]
        public Geometry Geometry { get; set; }

        [JsonProperty(PropertyName = "bbox", NullValueHandling = NullValueHandling.Ignore)]
        public List<double> BoundingBox { get; set; }
    }
}

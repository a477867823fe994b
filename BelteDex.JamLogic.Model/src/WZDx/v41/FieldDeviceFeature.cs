/*
 * GeoJSON Feature wrapping one field device in the v4.1 device feed, with a point location and a
 * type that always reads "Feature".
 */
using Newtonsoft.Json;
using ProtoBuf;
using System.Collections.Generic;

namespace BelteDex.JamLogic.Model.WZDx.v41
{
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class FieldDeviceFeature
    {
        [JsonProperty(PropertyName = "id")]
        public string Id { get; set; }


        [JsonProperty(PropertyName = "type")]
        public string Feature { get { return "Feature"; } }

        /// <summary>
        /// Typed as object so any device record, such as an arrow board or camera, can sit here.
        /// Json.NET writes the members of the runtime type.
        /// </summary>
        [JsonProperty(PropertyName = "properties")]
        public object Device { get; set; }

        [JsonProperty(PropertyName = "geometry")]
        public GeometryPoint Geometry { get; set; }

        [JsonProperty(PropertyName = "bbox", NullValueHandling = NullValueHandling.Ignore)]
        public List<double> BoundingBox { get; set; }
    }
}

/*
 * GeoJSON Feature wrapper for a route shape. Type is fixed to "Feature", and the geometry holds a
 * GeometryType plus a list of positions.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using BelteDex.JamLogic.Model.WZDx.Enum;

namespace BelteDex.JamLogic.Model.BrinoDex;
    public class BrinoDexGeoJson
    {
        /// <summary>
        /// Getter-only, so it is always written as "Feature" and an incoming value is ignored.
        /// </summary>
        [JsonProperty(PropertyName = "type")] public string Type => "Feature";

        [JsonProperty(PropertyName = "geometry")]
        public BrinoDexGeometry Geometry { get; set; }
    }

    public class BrinoDexGeometry
    {
        [JsonProperty(PropertyName = "type")] public GeometryType Type { get; set; }

        /// <summary>
        /// Each inner list is one GeoJSON position, longitude first.
        /// </summary>
        [JsonProperty(PropertyName = "coordinates")]
        public List<List<double>> Coordinates { get; set; }
    }

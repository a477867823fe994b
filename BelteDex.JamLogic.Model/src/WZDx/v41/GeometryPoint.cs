/*
 * GeoJSON point used for field device locations. The type is fixed to Point, and coordinates hold
 * a single position rather than a list of positions as in Geometry.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using BelteDex.JamLogic.Model.WZDx.Enum;
using ProtoBuf;

namespace BelteDex.JamLogic.Model.WZDx.v41
{
    
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class GeometryPoint
    {
        [JsonProperty(PropertyName = "type")]
        public GeometryType Type { get { return GeometryType.Point; } } 

        [JsonProperty(PropertyName = "coordinates")]
        public List<double> Coordinates { get; set; }
    }
}

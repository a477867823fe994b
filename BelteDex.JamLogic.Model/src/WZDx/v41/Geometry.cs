/*
 * GeoJSON geometry for a v4.1 road event: a type plus an ordered list of positions. Each position
 * is itself a list of numbers, longitude then latitude.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Collections.Generic;
using BelteDex.JamLogic.Model.WZDx.Enum;
using ProtoBuf;

namespace BelteDex.JamLogic.Model.WZDx.v41
{
  [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    
    public class Geometry
    {
        [JsonProperty(PropertyName = "type")]
        public GeometryType Type { get; set; }

        [JsonProperty(PropertyName = "coordinates")]
        public List<List<double>> Coordinates { get; set; }
    }
}

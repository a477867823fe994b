/*
 * Geometry type names kept in GeoJSON's PascalCase spelling, unlike the lowercase hyphenated
 * strings of the other WZDx enums; Point is value 0.
 */
using Newtonsoft.Json;
using System.Runtime.Serialization;

namespace BelteDex.JamLogic.Model.WZDx.Enum
{
    [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
    public enum GeometryType
    {
        [EnumMember(Value = "Point")]
        Point,

        [EnumMember(Value = "MultiPoint")]
        MultiPoint,

        [EnumMember(Value = "LineString")]
        LineString,

        [EnumMember(Value = "MultiLineString")]
        MultiLineString
    }
}

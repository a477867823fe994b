// Plain stand-in for the GMap.NET Core package (not served): only the members this repository
// calls (005 Map/GMap/*, ChooseGpsPositionWindow, the view-model arguments).

namespace GMap.NET
{
    public struct PointLatLng
    {
        public PointLatLng(double lat, double lng)
        {
            Lat = lat;
            Lng = lng;
        }

        public double Lat { get; set; }
        public double Lng { get; set; }
    }

    /// <summary>
    /// A latitude/longitude rectangle: (Lat, Lng) is its top-left corner, HeightLat and WidthLng
    /// its extent southwards and eastwards.
    /// </summary>
    public struct RectLatLng
    {
        public RectLatLng(double lat, double lng, double widthLng, double heightLat)
        {
            Lat = lat;
            Lng = lng;
            WidthLng = widthLng;
            HeightLat = heightLat;
        }

        public static RectLatLng FromLTRB(double leftLng, double topLat, double rightLng, double bottomLat)
        {
            return new RectLatLng(topLat, leftLng, rightLng - leftLng, topLat - bottomLat);
        }

        public double Lat { get; set; }
        public double Lng { get; set; }
        public double WidthLng { get; set; }
        public double HeightLat { get; set; }

        public PointLatLng LocationTopLeft => new(Lat, Lng);
        public PointLatLng LocationRightBottom => new(Lat - HeightLat, Lng + WidthLng);
    }

    public enum GeoCoderStatusCode
    {
        UNKNOWN = -1,
        OK
    }

    public class MapRoute
    {
        public readonly List<PointLatLng> Points = new();
    }
}

namespace GMap.NET.MapProviders
{
    /// <summary>
    /// A named tile source. The stand-in loads no tiles (none can be fetched here); it only names
    /// the provider.
    /// </summary>
    public class GMapProvider
    {
        public GMapProvider(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public override string ToString() => Name;
    }

    public static class GMapProviders
    {
        public static readonly GMapProvider BingHybridMap = new("BingHybridMap");
        public static readonly GMapProvider BingMap = new("BingMap");
        public static readonly GMapProvider BingSatelliteMap = new("BingSatelliteMap");
        public static readonly GMapProvider GoogleHybridMap = new("GoogleHybridMap");
        public static readonly GMapProvider GoogleMap = new("GoogleMap");
        public static readonly GMapProvider GoogleTerrainMap = new("GoogleTerrainMap");

        public static List<GMapProvider> List { get; } = new()
        {
            BingHybridMap, BingMap, BingSatelliteMap, GoogleHybridMap, GoogleMap, GoogleTerrainMap
        };
    }
}

/*
 * Route that copies another route's points and keeps start and end flag markers; Load then anchors
 * it at its first point and draws its path solid black.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;
using GMap.NET;
using GMap.NET.WindowsPresentation;

namespace BelteDex.JamLogic.Client.WpfInterface.Map.GMap;

public class GMapMarkerRoute : GMapRoute
{
    public GMapMarkerRoute(PointLatLng p, GMapMarkerFlag start, GMapMarkerFlag end, MapRoute route) : base(route.Points)
    {
        StartFlag = start;
        EndFlag = end;
        Position = p;
    }

    public GMapMarkerRoute(PointLatLng p, GMapMarkerFlag start, GMapMarkerFlag end, GMapRoute route) : base(route.Points)
    {
        StartFlag = start;
        EndFlag = end;
        Position = p;
        // Only this constructor sets a flag shape; the MapRoute overload leaves Shape untouched.
        Shape = new GMapMapFlag(this);
    }

    public GMapMarkerFlag StartFlag { get; private set; }
    public GMapMarkerFlag EndFlag { get; private set; }

    public void Load()
    {
        // Needs at least one point, or this index throws.
        Position = Points[0];
        Path? shape = (Path?) Shape;
        if (shape == null) return;

        shape.Stroke = Brushes.Black;
        shape.Opacity = 1.0;
    }
}

/*
 * Polygon that swaps its given points for a padded bounding rectangle in the constructor, then on
 * Load styles it as a translucent red area with a thin black outline.
 */
using System.Collections.Generic;
using System.Windows.Media;
using System.Windows.Shapes;
using GMap.NET;
using GMap.NET.WindowsPresentation;

namespace BelteDex.JamLogic.Client.WpfInterface.Map.GMap;

public class GMapPolygonsOverlay : GMapPolygon
{
    private const double Opacity = 0.3d;
    private const double Strokethickness = 2.0d;
    private const double GapOverlay = 0.1d;

    private readonly GMapControl _map;

    /// <summary>
    /// The selected layer is virtual so subclasses can raise a selected polygon higher, while the
    /// default stays fixed.
    /// </summary>
    protected int DefaultZIndex => 300;

    protected virtual int SelectedZIndex => 1300;

    public GMapPolygonsOverlay(IEnumerable<PointLatLng> points, GMapControl map) : base(points)
    {
        _map = map;
        CalculateOverlayPosition(points);
    }

    private bool CalculateOverlayPosition(IEnumerable<PointLatLng> points)
    {
        // Bounding box of the points padded by GapOverlay; a null result leaves the points as
        // passed to the base constructor.
        var rectangle = MapControl.GetRectOfAllPointLatLng(points, GapOverlay);
        if (rectangle == null) return false;

        var topLeft = rectangle.Value.LocationTopLeft;
        // The two missing corners mix coordinates: with topLeft (10, 20) and rightBottom (5, 30),
        // topRight is (10, 30) and bottomLeft (5, 20).
        var topRight = new PointLatLng(rectangle.Value.LocationTopLeft.Lat, rectangle.Value.LocationRightBottom.Lng);
        var bottomRight = rectangle.Value.LocationRightBottom;
        var bottomLeft = new PointLatLng(rectangle.Value.LocationRightBottom.Lat, rectangle.Value.LocationTopLeft.Lng);

        Points.Clear();
        Points.Add(topLeft);
        Points.Add(topRight);
        Points.Add(bottomRight);
        Points.Add(bottomLeft);
        // Repeating the first corner closes the ring with five points.
        Points.Add(topLeft);

        return true;
    }

    public void Load()
    {
        if (_map == null) return;

        Path shape = (Path) Shape;
        shape.Fill = Brushes.Red;

        shape.Opacity = Opacity;
        shape.StrokeThickness = Strokethickness;
        shape.Stroke = Brushes.Black;

        ZIndex = DefaultZIndex;
    }
}

using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using GMap.NET;

namespace BelteDex.JamLogic.Client.WpfInterface.Map.GMap;

/// <summary>
/// The map user control (its GMapControl and zoom live in the part that has the XAML); this part
/// holds the bounding-rectangle helper the overlays use.
/// </summary>
public partial class MapControl : UserControl
{
    /// <summary>
    /// The rectangle around all points, widened on each side by gap times its extent; null when
    /// there is no point.
    /// </summary>
    public static RectLatLng? GetRectOfAllPointLatLng(IEnumerable<PointLatLng> points, double gap)
    {
        var list = points?.ToList();
        if (list == null || list.Count == 0) return null;

        double top = list.Max(p => p.Lat), bottom = list.Min(p => p.Lat);
        double left = list.Min(p => p.Lng), right = list.Max(p => p.Lng);
        double padLat = (top - bottom) * gap, padLng = (right - left) * gap;
        return RectLatLng.FromLTRB(left - padLng, top + padLat, right + padLng, bottom - padLat);
    }
}

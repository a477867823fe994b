/*
 * Parameters for the path editor: route polyline and waypoint coordinates, a polygon-editing flag,
 * the device, route length and type, and segment ids.
 */
namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels.Arguments;

using System.Collections.Generic;
using GMap.NET;
using BelteDex.JamLogic.Client.WpfInterface.Infrastructure;
using BelteDex.JamLogic.Model;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Containers;

/// <summary>
/// Parameters for PathEditor
/// </summary>
public class PathEditorArgs : ViewModelArgs
{
    /// <summary>
    /// Both point lists start empty rather than null, so callers can append points directly.
    /// SegmentIds has no initializer and starts null.
    /// </summary>
    public List<PointLatLng> RoutePolyline { get; set; } = new();
    public List<PointLatLng> WayPoints { get; set; } = new();

    public bool EditPolygon { get; set; }
    public CommDevice Device { get; set; }
    public DistanceUnit RouteLength { get; set; }
    public RouteTypes RouteType { get; set; }
    public List<string> SegmentIds { get; set; }
}

namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels.Arguments;

using System.Collections.Generic;
using GMap.NET;
using BelteDex.JamLogic.Client.WpfInterface.Infrastructure;
using BelteDex.JamLogic.Model.Containers;

/// <summary>
/// Parameter object for dialog Route
/// </summary>
public class RouteArgs : ViewModelArgs
{
    /// <summary>
    /// Route points as latitude and longitude pairs for the Route dialog.
    /// </summary>
    public List<PointLatLng> Points { get; set; }
}

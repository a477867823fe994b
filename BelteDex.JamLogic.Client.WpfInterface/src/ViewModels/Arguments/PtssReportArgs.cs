namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels.Arguments;

using Infrastructure;
using Model.Containers;
using Model.TrafficLight;

/// <summary>
/// Parameter object for dialog PtssReport
/// </summary>
public class PtssReportArgs : ViewModelArgs
{
    /// <summary>
    /// Intersections and device for the PTSS report.
    /// </summary>
    public TrafficLightIntersections Intersections { get; set; }
    public PtssDevice Device { get; set; }
}

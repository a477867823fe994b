namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels.Arguments;

using System.Collections.Generic;
using Infrastructure;
using Model.Containers;

/// <summary>
/// Parameter object for dialog MaintenanceLogReport
/// </summary>
public class MaintenanceLogReportArgs : ViewModelArgs
{
    /// <summary>
    /// Devices included in the maintenance log report.
    /// </summary>
    public List<Device> SelectedDevices { get; set; }
}

namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels.Arguments;

using System.Collections.Generic;
using Infrastructure;
using Model.Containers;

/// <summary>
/// Parameter object for the DeviceStatisticsParameters dialog
/// </summary>
public class DeviceStatisticsParametersArgs : ViewModelArgs
{
    /// <summary>
    /// Devices and log parameters chosen in the dialog.
    /// </summary>
    public List<ContainerBase> SelectedDevices { get; set; }

    public List<LogParameter> SelectedParameters { get; set; }
}

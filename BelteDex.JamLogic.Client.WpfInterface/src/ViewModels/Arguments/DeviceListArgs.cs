namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels.Arguments;

using System.Collections.Generic;
using Infrastructure;
using Model.Containers;

/// <summary>
/// Parameter object for dialog DeviceList
/// </summary>
public class DeviceListArgs : ViewModelArgs
{
    /// <summary>
    /// Devices
    /// </summary>
    public List<ContainerBase> Devices { get; set; }
}

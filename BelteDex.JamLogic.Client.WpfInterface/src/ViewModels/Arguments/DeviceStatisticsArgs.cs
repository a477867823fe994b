/*
 * Hands the device statistics dialog the containers to report on, as a sequence of ContainerBase.
 */
namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels.Arguments;

using System.Collections.Generic;
using Infrastructure;
using Model.Containers;

/// <summary>
/// Parameteres for DeviceStatistics
/// </summary>
public class DeviceStatisticsArgs : ViewModelArgs
{
    public IEnumerable<ContainerBase> Containers { get; set; }
}

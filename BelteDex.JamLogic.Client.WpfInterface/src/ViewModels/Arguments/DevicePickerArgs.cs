/*
 * Parameter object for the device picker: which container kinds are visible, the containers to
 * show, a search predicate, a folder number and the selection list.
 */
namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels.Arguments;

using System;
using System.Collections.Generic;
using Model.Constants;
using Model.Containers;
using Infrastructure;

/// <summary>
/// Parameter object for dialog DevicePicker
/// </summary>
public class DevicePickerArgs : ViewModelArgs
{
    /// <summary>
    /// ContainerType values are joined with bitwise OR into one flag set, so by default every
    /// listed kind is visible. Callers can narrow VisibleTypes after construction by assigning a
    /// smaller combination. Naming a flag twice in an OR chain does not change the result.
    /// </summary>
    public DevicePickerArgs() =>
        VisibleTypes = ContainerType.Corridor
                        | ContainerType.AllDevices
                        | ContainerType.Vms
                        | ContainerType.DmsGroup
                        | ContainerType.SasTag
                        | ContainerType.SasGroup
                        | ContainerType.SpeedTrailer
                        | ContainerType.WeatherStation
                        | ContainerType.Vms
                        | ContainerType.VmsGroup
                        | ContainerType.Workzone
                        | ContainerType.WorkzoneGroup
                        | ContainerType.PtssGroup
                        | ContainerType.Ptss
                        | ContainerType.ResetBox;
    
    public ContainerType VisibleTypes { get; set; }

    /// <summary>
    /// Container to show
    /// </summary>
    public List<ContainerBase> Devices { get; set; }

    /// <summary>
    /// Criterion for search
    /// </summary>
    public Func<ContainerBase, bool> Criterion { get; set; }

    public int Folder { get; set; }

    /// <summary>
    /// Each entry is an IsSelectedViewModel wrapped around a ContainerBase. No constructor creates
    /// this list, so it starts null.
    /// </summary>
    public List<IsSelectedViewModel<ContainerBase>> SelectedDevices { get; set; }
}

namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels.Arguments;

using System;
using System.Collections.Generic;
using Infrastructure;
using Model.Containers;

/// <summary>
/// Parameter object for dialog PushDebugMode
/// </summary>
public class PushDebugModeArgs : ViewModelArgs
{
    public List<Device> Devices { get; set; }
    /// <summary>
    /// End time of the debug mode pushed to all listed devices.
    /// </summary>
    public DateTime End { get; set; }
}

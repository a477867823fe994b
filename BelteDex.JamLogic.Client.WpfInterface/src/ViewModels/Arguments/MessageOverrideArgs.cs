namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels.Arguments;

using System.Collections.Generic;
using Infrastructure;
using Model.Containers;

/// <summary>
/// Parameter object for dialog MessageOverride
/// </summary>
public class MessageOverrideArgs : ViewModelArgs
{
    /// <summary>
    /// Devices whose message is overridden, plus a plain integer folder.
    /// </summary>
    public List<Device> Devices { get; set; }
    public int Folder { get; set; }
}

namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels.Arguments;

using BelteDex.JamLogic.Client.WpfInterface.Infrastructure;
using BelteDex.JamLogic.Model.Containers;

/// <summary>
/// Parameter object for dialog EventLogConfiguration
/// </summary>
public class EventLogConfigurationArgs : ViewModelArgs
{
    /// <summary>
    /// Constructor
    /// </summary>
    public EventLogConfigurationArgs(VmsDevice device)
    {
        // Takes a VMS device; the constructor stores the reference as given, with no null check.
        Device = device;
    }

    /// <summary>
    /// Device
    /// </summary>
    public VmsDevice Device { get; set; }
}

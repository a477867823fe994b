namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels.Arguments;

using Infrastructure;
using Model.Containers;

/// <summary>
/// Parameter object for dialog ResetBoxSetup
/// </summary>
public class ResetBoxSetupArgs : ViewModelArgs
{
    /// <summary>
    /// Constructor
    /// </summary>
    public ResetBoxSetupArgs(ResetBoxDevice device)
    {
        // Takes a ResetBoxDevice, so only reset box devices can be passed.
        Device = device;
    }

    /// <summary>
    /// Device
    /// </summary>
    public ResetBoxDevice Device { get; set; }
}

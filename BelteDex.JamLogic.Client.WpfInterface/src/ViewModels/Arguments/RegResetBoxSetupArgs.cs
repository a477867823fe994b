namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels.Arguments;

using Infrastructure;
using Model.Containers;

/// <summary>
/// Parameter object for dialog RegResetBoxSetup
/// </summary>
public class RegResetBoxSetupArgs : ViewModelArgs
{
    /// <summary>
    /// Constructor
    /// </summary>
    public RegResetBoxSetupArgs(Device device)
    {
        // Takes the base Device type, unlike ResetBoxSetupArgs which needs a ResetBoxDevice.
        Device = device;
    }

    /// <summary>
    /// Device
    /// </summary>
    public Device Device { get; set; }
}

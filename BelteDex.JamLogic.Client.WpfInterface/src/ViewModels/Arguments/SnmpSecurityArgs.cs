namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels.Arguments;

using Infrastructure;
using BelteDex.JamLogic.Model.Containers;

/// <summary>
/// Parameter object for dialog SnmpSecurity
/// </summary>
public class SnmpSecurityArgs : ViewModelArgs
{
    /// <summary>
    /// Constructor
    /// </summary>
    public SnmpSecurityArgs(Device device)
    {
        // The constructor stores the device reference as given, with no null check.
        Device = device;
    }

    /// <summary>
    /// Device
    /// </summary>
    public Device Device { get; set; }
}

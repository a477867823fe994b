namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels.Arguments;

using Infrastructure;
using BelteDex.JamLogic.Model.Containers;

/// <summary>
/// Parameter object for dialog DateTimeSetup
/// </summary>
public class DateTimeSetupArgs : ViewModelArgs
{
    /// <summary>
    /// Constructor
    /// </summary>
    public DateTimeSetupArgs(Device device)
    {
        // Takes the base Device type, so any device kind can be passed, not only VMS.
        Device = device;
    }

    /// <summary>
    /// Device
    /// </summary>
    public Device Device { get; set; }
}

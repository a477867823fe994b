namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels.Arguments;

using Infrastructure;
using Model.Containers;

/// <summary>
/// Parameter object for dialog SmtpConfiguration
/// </summary>
public class SmtpConfigurationArgs : ViewModelArgs
{
    /// <summary>
    /// Constructor
    /// </summary>
    public SmtpConfigurationArgs(Device device)
    {
        // The constructor stores the device reference as given, with no null check.
        Device = device;
    }

    /// <summary>
    /// Device
    /// </summary>
    public Device Device { get; set; }
}

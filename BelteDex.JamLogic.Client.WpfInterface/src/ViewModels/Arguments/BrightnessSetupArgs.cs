namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels.Arguments;

using Infrastructure;
using Model.Containers;

/// <summary>
/// Parameter object for dialog BrightnessSetup
/// </summary>
public class BrightnessSetupArgs : ViewModelArgs
{
    /// <summary>
    /// Constructor
    /// </summary>
    public BrightnessSetupArgs(VmsDevice device)
    {
        // The constructor stores the device reference as given, with no null check.
        Device = device;
    }

    /// <summary>
    /// Device
    /// </summary>
    public VmsDevice Device { get; set; }
}

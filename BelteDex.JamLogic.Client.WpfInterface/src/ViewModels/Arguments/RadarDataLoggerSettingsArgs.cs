namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels.Arguments;

using Infrastructure;
using Model.Containers;

/// <summary>
/// Parameter object for dialog RadarDataLoggerSettings
/// </summary>
public class RadarDataLoggerSettingsArgs : ViewModelArgs
{
    /// <summary>
    /// Constructor
    /// </summary>
    public RadarDataLoggerSettingsArgs(Device device)
    {
        // The constructor stores the device reference as given, with no null check.
        Device = device;
    }

    /// <summary>
    /// Device
    /// </summary>
    public Device Device { get; set; }
}

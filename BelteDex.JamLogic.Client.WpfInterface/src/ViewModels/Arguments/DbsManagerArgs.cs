namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels.Arguments;

using Infrastructure;
using Model.Containers;

/// <summary>
/// Parameter object for dialog DbsManager
/// </summary>
public class DbsManagerArgs : ViewModelArgs
{
    /// <summary>
    /// Constructor
    /// </summary>
    public DbsManagerArgs(VmsDevice device)
    {
        // The constructor stores the VMS device reference as given, with no null check.
        Device = device;
    }

    /// <summary>
    /// Device
    /// </summary>
    public VmsDevice Device { get; set; }
}

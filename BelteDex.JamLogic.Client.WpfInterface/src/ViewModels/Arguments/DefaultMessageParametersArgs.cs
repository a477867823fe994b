namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels.Arguments;

using Infrastructure;
using Model.Containers;

/// <summary>
/// Parameter object for dialog DefaultMessageParameters
/// </summary>
public class DefaultMessageParametersArgs : ViewModelArgs
{
    /// <summary>
    /// Constructor
    /// </summary>
    public DefaultMessageParametersArgs(Device device)
    {
        // Takes the base Device type, so default parameters are not limited to VMS devices.
        Device = device;
    }

    /// <summary>
    /// Device
    /// </summary>
    public Device Device { get; set; }
}

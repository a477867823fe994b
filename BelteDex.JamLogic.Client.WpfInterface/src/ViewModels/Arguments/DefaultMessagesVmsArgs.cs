namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels.Arguments;

using Infrastructure;
using Model.Containers;

/// <summary>
/// Parameter object for dialog DefaultMessagesVms
/// </summary>
public class DefaultMessagesVmsArgs : ViewModelArgs
{
    /// <summary>
    /// Constructor
    /// </summary>
    public DefaultMessagesVmsArgs(Device device)
    {
        // Takes the base Device type even though the dialog name mentions VMS.
        Device = device;
    }

    /// <summary>
    /// Device
    /// </summary>
    public Device Device { get; set; }
}

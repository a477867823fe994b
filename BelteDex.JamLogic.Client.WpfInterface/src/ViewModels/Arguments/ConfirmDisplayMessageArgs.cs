namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels.Arguments;

using Infrastructure;
using Model.Containers;

/// <summary>
/// Parameter object for dialog ConfirmDisplayMessage
/// </summary>
public class ConfirmDisplayMessageArgs : ViewModelArgs
{
    /// <summary>
    /// Constructor
    /// </summary>
    public ConfirmDisplayMessageArgs(VmsDevice vms, Message message)
    {
        // Both values are fixed at construction; the private setters keep the dialog from swapping
        // device or message.
        Device = vms;
        Message = message;
    }

    /// <summary>
    /// Device
    /// </summary>
    public VmsDevice Device { get; private set; }

    /// <summary>
    /// Message
    /// </summary>
    public Message Message { get; private set; }
}

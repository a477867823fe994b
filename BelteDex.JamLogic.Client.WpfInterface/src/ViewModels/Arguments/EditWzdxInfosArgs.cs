namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels.Arguments;

using Infrastructure;
using Model.Containers;

/// <summary>
/// Parameter object for dialog EditWzdxInfos
/// </summary>
public class EditWzdxInfosArgs : ViewModelArgs
{
    /// <summary>
    /// Constructor
    /// </summary>
    public EditWzdxInfosArgs(WorkzoneDevice device)
    {
        // Takes a WorkzoneDevice, so only work-zone devices can be passed.
        Device = device;
    }

    /// <summary>
    /// Device
    /// </summary>
    public WorkzoneDevice Device { get; set; }
}

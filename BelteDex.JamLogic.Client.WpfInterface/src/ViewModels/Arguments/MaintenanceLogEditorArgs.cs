namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels.Arguments;

using Infrastructure;
using Model.Containers;

/// <summary>
/// Parameter object for dialog MaintenanceLogEditor
/// </summary>
public class MaintenanceLogEditorArgs : ViewModelArgs
{
    /// <summary>
    /// Device whose maintenance log is edited.
    /// </summary>
    public Device Device { get; set; }
}

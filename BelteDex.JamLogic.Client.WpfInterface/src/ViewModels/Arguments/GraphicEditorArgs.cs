namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels.Arguments;

using Infrastructure;
using Model.Containers;

/// <summary>
/// Parameter object for dialog GraphicEditor
/// </summary>
public class GraphicEditorArgs : ViewModelArgs
{
    /// <summary>
    /// Constructor
    /// </summary>
    public GraphicEditorArgs(VmsDevice device)
    {
        // Takes a VMS device; Folder stays 0 unless the caller sets it.
        Device = device;
    }

    /// <summary>
    /// Device
    /// </summary>
    public VmsDevice Device { get; set; }
    public int Folder { get; set; }
}

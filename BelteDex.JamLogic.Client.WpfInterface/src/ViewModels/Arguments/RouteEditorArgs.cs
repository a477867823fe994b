namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels.Arguments;

using Infrastructure;
using BelteDex.JamLogic.Model.Containers;

/// <summary>
/// Parameter object for dialog RouteEditor
/// </summary>
public class RouteEditorArgs : ViewModelArgs
{
    /// <summary>
    /// Route being edited, together with a plain integer folder.
    /// </summary>
    public RouteDevice Route { get; set; }
    public int Folder { get; set; }
}

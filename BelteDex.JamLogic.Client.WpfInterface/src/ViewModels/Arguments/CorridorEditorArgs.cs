namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels.Arguments;

using Infrastructure;
using Model.Containers;

/// <summary>
/// Parameter object for dialog CorridorEditor
/// </summary>
public class CorridorEditorArgs : ViewModelArgs
{
    /// <summary>
    /// Corridor being edited; Folder is a plain integer set separately by the caller.
    /// </summary>
    public CorridorDevice Corridor { get; set; }

    public int Folder { get; set; }
}

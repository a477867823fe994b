namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels.Arguments;

using Infrastructure;

/// <summary>
/// Parameter object for dialog PhasePlanEditor
/// </summary>
public class PhasePlanEditorArgs : ViewModelArgs
{

}

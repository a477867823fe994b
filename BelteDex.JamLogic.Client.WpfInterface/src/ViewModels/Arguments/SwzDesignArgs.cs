namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels.Arguments;

using Infrastructure;

/// <summary>
/// Parameter object for dialog SwzDesign
/// </summary>
public class SwzDesignArgs : ViewModelArgs
{
}

/*
 * Holds the custom message string exchanged with the Waze message selector.
 */
namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels.Arguments;

using Infrastructure;

public class WazeCustomMessageSelectorArgs : ViewModelArgs
{
    public string Message { get; set; }
}

/*
 * Parameter object for the advanced search dialog, carrying a single view name.
 */
namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels.Arguments;

using Infrastructure;

public class AdvancedSearchArgs : ViewModelArgs
{
    public string ViewName { get; set; }
}

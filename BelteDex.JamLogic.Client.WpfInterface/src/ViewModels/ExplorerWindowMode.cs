/*
 * Lists seven modes, from Open and Save through Browse to Select.
 */
namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels
{
    public enum ExplorerWindowMode
    {
        Open,
        Save,
        Send,
        Activate,
        Browse,
        ManageWorkflow,
        Select,
    }
}

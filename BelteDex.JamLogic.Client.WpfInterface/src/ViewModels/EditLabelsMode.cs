/*
 * Selects whether labels are created, edited or assigned.
 */
namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels
{
    public enum EditLabelsMode
    {
        New,
        Edit,
        Assign,
    }
}

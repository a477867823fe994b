namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels.Arguments;

using Infrastructure;

/// <summary>
/// Parameter object for dialog MailingLists
/// </summary>
public class MailingListsArgs : ViewModelArgs
{
    /// <summary>
    /// Select set to true means the dialog returns the chosen mailing list in CurrentMailingList.
    /// </summary>
    public bool Select { get; set; }
    public MailingListViewModel CurrentMailingList { get; set; }
}

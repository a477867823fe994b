using ReactiveUI;

namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels
{
    /// <summary>
    /// A mailing list being edited (MailingListsArgs.CurrentMailingList, parent of EMailViewModel).
    /// Declared for the presenter contract; its members come with EMailViewModel.
    /// </summary>
    public class MailingListViewModel : ReactiveObject
    {
        /// <summary>
        /// The list's addresses (EMailViewModel rows); EMailViewModel checks duplicates against its
        /// source collection.
        /// </summary>
        public System.Windows.Data.ListCollectionView Emails { get; set; }
    }
}

using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive;
using System.Windows.Data;
using BelteDex.JamLogic.Model;
using ReactiveUI;

namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels
{
    /// <summary>
    /// A mailing list being edited (MailingListsArgs.CurrentMailingList, parent of EMailViewModel):
    /// its name and its addresses.
    /// </summary>
    public class MailingListViewModel : ReactiveObject
    {
        private readonly ObservableCollection<EMailViewModel> _emails = new ObservableCollection<EMailViewModel>();
        private string _name;

        public MailingListViewModel(MailingList mailingList)
        {
            Id = mailingList.Id;
            Name = mailingList.Name;
            // The view exists before the rows, as each row checks its address against it.
            Emails = new ListCollectionView(_emails);
            foreach (var email in mailingList.Emails)
            {
                _emails.Add(new EMailViewModel(this, email));
            }

            AddEmail = ReactiveCommand.Create(() => _emails.Add(new EMailViewModel(this, string.Empty)));
            RemoveEmail = ReactiveCommand.Create(() => { _emails.Remove(Emails.CurrentItem as EMailViewModel); });
        }

        /// <summary>
        /// 0 for a list the server does not hold yet.
        /// </summary>
        public int Id { get; }

        public string Name
        {
            get => _name;
            set => this.RaiseAndSetIfChanged(ref _name, value);
        }

        /// <summary>
        /// The list's addresses (EMailViewModel rows); EMailViewModel checks duplicates against its
        /// source collection. Its current item is the address Remove takes out.
        /// </summary>
        public ListCollectionView Emails { get; }

        public ReactiveCommand<Unit, Unit> AddEmail { get; }
        public ReactiveCommand<Unit, Unit> RemoveEmail { get; }

        /// <summary>
        /// The list as the server keeps it.
        /// </summary>
        public MailingList ToModel()
        {
            return new MailingList { Id = Id, Name = Name, Emails = _emails.Select(t => t.Email).ToList() };
        }
    }
}

/*
 * Load runs once from the constructor and replaces MailingLists with one row per list read from
 * the server, then selects the first. The add, remove and save commands all work on MailingLists
 * and SelectedMailingList. Save checks every address in every list before it sends anything, so a
 * single refused address keeps the whole set from being written. A failed initial load is shown in
 * a message box and is not thrown.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive;
using BelteDex.JamLogic.Client.WpfInterface.Infrastructure;
using BelteDex.JamLogic.Client.WpfInterface.ViewModels.Arguments;
using BelteDex.JamLogic.Model;
using ReactiveUI;

namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels
{
    /// <summary>
    /// The mailing lists editor: the server's lists are read when the window opens, and Save
    /// writes them all back unless an address is refused (EMailViewModel: not an address, or twice
    /// in its list). With Select set in the args, the list selected on Save is handed back in
    /// CurrentMailingList.
    /// </summary>
    public class MailingListsEditorViewModel : ReactiveObject, IViewModel
    {
        private MailingListViewModel _selectedMailingList;

        public MailingListsEditorViewModel(MailingListsArgs args)
        {
            Load = ReactiveCommand.CreateFromTask(async () =>
            {
                var lists = await JlContext.Client.GetMailingLists();
                // Clearing first means a second run of Load replaces the lists instead of
                // appending to them.
                MailingLists.Clear();
                foreach (var list in lists)
                {
                    MailingLists.Add(new MailingListViewModel(list));
                }
                // This is null when the server returns no lists.
                SelectedMailingList = MailingLists.FirstOrDefault();
            });
            AddMailingList = ReactiveCommand.Create(() =>
            {
                MailingLists.Add(new MailingListViewModel(new MailingList()));
                // The new list is selected at once so it can be named and filled.
                SelectedMailingList = MailingLists.Last();
            });
            RemoveMailingList = ReactiveCommand.Create(() =>
            {
                // This removes the list only from the local collection; the server sees the change
                // only through Save, which sends the lists that remain. When nothing is selected,
                // Remove finds nothing and only the selection moves to the first list.
                MailingLists.Remove(SelectedMailingList);
                SelectedMailingList = MailingLists.FirstOrDefault();
            });
            Save = ReactiveCommand.CreateFromTask(async () =>
            {
                // The rows come from each view's source collection, searched list by list, and the
                // search stops at the first row that is not valid. The message shows that address
                // followed by the error text the row's indexer returns for Email.
                var refused = MailingLists.SelectMany(t => t.Emails.SourceCollection.OfType<EMailViewModel>()).FirstOrDefault(t => !t.IsObjectValid());
                if (refused != null)
                {
                    JlContext.MessageBox.Show($"{refused.Email}: {refused[nameof(EMailViewModel.Email)]}");
                    return;
                }

                // Each list is turned into its model and all of them go out in one call.
                // CurrentMailingList is set only after that call completes, and only when Select
                // is set in the args.
                await JlContext.Client.SaveMailingLists(MailingLists.Select(t => t.ToModel()).ToList());
                if (args.Select)
                {
                    args.CurrentMailingList = SelectedMailingList;
                }
                Window.Result = true;
            });
            Cancel = ReactiveCommand.Create(() => Window.CloseWindow());
            // The error handler reports a failed load; without it the failure would escape the
            // command.
            Load.Execute().Subscribe(_ => { }, JlContext.MessageBox.ShowException);
        }

        public IWindow Window { get; set; }

        public ObservableCollection<MailingListViewModel> MailingLists { get; } = new ObservableCollection<MailingListViewModel>();

        public MailingListViewModel SelectedMailingList
        {
            get => _selectedMailingList;
            set => this.RaiseAndSetIfChanged(ref _selectedMailingList, value);
        }

        public ReactiveCommand<Unit, Unit> Load { get; }
        public ReactiveCommand<Unit, Unit> AddMailingList { get; }
        public ReactiveCommand<Unit, Unit> RemoveMailingList { get; }
        public ReactiveCommand<Unit, Unit> Save { get; }
        public ReactiveCommand<Unit, Unit> Cancel { get; }
    }
}

/*
 * The two lists are new observable collections filled from the given sequences, so moving items
 * changes only these copies and never the caller's collections. Add and Remove are each enabled
 * only while their own selection property is non-null, and each hands that selected item to Move
 * with the source and target lists swapped. When no selected sequence is given, SelectedList stays
 * null and the window reads SelectedObject instead.
 */
using System.Collections;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive;
using ReactiveUI;

namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels
{
    /// <summary>
    /// Backs ListSelectorWindow. With two lists the user moves items between Available and
    /// SelectedList; with one list the user picks SelectedObject.
    /// </summary>
    public class ListSelectorViewModel : ReactiveObject
    {
        private object _selectedObject;
        private object _selectedAvailable;
        private object _selectedChosen;

        public ListSelectorViewModel(IEnumerable available, IEnumerable selected, string availableTitle, string selectedTitle, string title)
        {
            Available = new ObservableCollection<object>(available.Cast<object>());
            // Only a null sequence makes IsSingleChoice true; an empty sequence still gives the
            // two-list choice, with nothing chosen yet.
            SelectedList = selected == null ? null : new ObservableCollection<object>(selected.Cast<object>());
            AvailableTitle = availableTitle;
            SelectedTitle = selectedTitle;
            Title = title;
            // These flags are recomputed on every change of the selection property, which is what
            // enables or disables the buttons.
            var canAdd = this.WhenAnyValue(t => t.SelectedAvailable).Select(t => t != null);
            var canRemove = this.WhenAnyValue(t => t.SelectedChosen).Select(t => t != null);
            // The lambdas read SelectedAvailable and SelectedChosen when the command runs, not
            // when it is created.
            Add = ReactiveCommand.Create(() => Move(Available, SelectedList, SelectedAvailable), canAdd);
            Remove = ReactiveCommand.Create(() => Move(SelectedList, Available, SelectedChosen), canRemove);
        }

        public ObservableCollection<object> Available { get; }
        public ObservableCollection<object> SelectedList { get; }
        public string AvailableTitle { get; }
        public string SelectedTitle { get; }
        public string Title { get; }
        public bool IsSingleChoice => SelectedList == null;

        public object SelectedObject
        {
            get => _selectedObject;
            set => this.RaiseAndSetIfChanged(ref _selectedObject, value);
        }

        public object SelectedAvailable
        {
            get => _selectedAvailable;
            set => this.RaiseAndSetIfChanged(ref _selectedAvailable, value);
        }

        public object SelectedChosen
        {
            get => _selectedChosen;
            set => this.RaiseAndSetIfChanged(ref _selectedChosen, value);
        }

        public ReactiveCommand<Unit, Unit> Add { get; }
        public ReactiveCommand<Unit, Unit> Remove { get; }

        /// <summary>
        /// The item is added to the target only if it was actually removed from the source. An item
        /// missing from the source is therefore never added, so it cannot end up in both lists or
        /// twice in one.
        /// </summary>
        private static void Move(ObservableCollection<object> from, ObservableCollection<object> to, object item)
        {
            if (item != null && from.Remove(item))
            {
                to.Add(item);
            }
        }
    }
}

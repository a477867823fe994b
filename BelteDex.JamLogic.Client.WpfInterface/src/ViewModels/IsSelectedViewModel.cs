/*
 * Wraps any model object with a selectable flag; setting IsSelected raises a ReactiveUI change
 * notification only when the value actually changes, so bound views refresh.
 */
using ReactiveUI;

namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels
{
    public class IsSelectedViewModel<TModel> : ReactiveObject
    {
        public IsSelectedViewModel(TModel model)
        {
            Model = model;
        }

        private bool _isSelected;
        public bool IsSelected
        {
            get { return _isSelected; }
            set { this.RaiseAndSetIfChanged(ref _isSelected, value); }
        }

        public TModel Model { get; private set; }
    }

}

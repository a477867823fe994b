using ReactiveUI;
using BelteDex.JamLogic.Client.WpfInterface.Infrastructure;

namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels
{
    /// <summary>
    /// The device search of the device picker (IViewModelFactory.CreateSearchViewModel): the text
    /// typed, which the picker matches against device names.
    /// </summary>
    public class SearchViewModel : ReactiveObject, IUserControlViewModel
    {
        private string _searchText;

        public string SearchText
        {
            get => _searchText;
            set => this.RaiseAndSetIfChanged(ref _searchText, value);
        }
    }
}

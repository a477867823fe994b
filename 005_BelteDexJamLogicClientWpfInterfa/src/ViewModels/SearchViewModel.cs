using ReactiveUI;
using BelteDex.JamLogic.Client.WpfInterface.Infrastructure;

namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels
{
    /// <summary>
    /// The device search of the device picker (IViewModelFactory.CreateSearchViewModel).
    /// Declared for the factory contract; its members come with the device picker (issue 12).
    /// </summary>
    public class SearchViewModel : ReactiveObject, IUserControlViewModel
    {
    }
}

using ReactiveUI;
using BelteDex.JamLogic.Client.WpfInterface.Infrastructure;

namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels
{
    /// <summary>
    /// Picks a message (IViewModelFactory.CreateMessageSelectorViewModel). Declared for the
    /// factory contract; its members come with the windows that host it.
    /// </summary>
    public class MessageSelectorViewModel : ReactiveObject, IUserControlViewModel
    {
    }
}

/*
 * Minimal view model for a web browser window that holds only its IWindow.
 */
using BelteDex.JamLogic.Client.WpfInterface.Infrastructure;
using BelteDex.JamLogic.Client.WpfInterface.ViewModels.Arguments;

namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels
{
    public class WebBrowserViewModel : IViewModel
    {
        public IWindow? Window { get; set; }
    }
}

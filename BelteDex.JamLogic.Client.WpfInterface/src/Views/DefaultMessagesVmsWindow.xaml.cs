/*
 * Code-behind for the default VMS messages window. It passes its view model to the base window and
 * then loads the XAML.
 */
using System.Windows;
using BelteDex.JamLogic.Client.WpfInterface.Infrastructure;
using BelteDex.JamLogic.Client.WpfInterface.ViewModels;

namespace BelteDex.JamLogic.Client.WpfInterface.Views
{
    /// <summary>
    /// Interaction logic for DefaultMessagesVmsWindow.xaml
    /// </summary>
    public partial class DefaultMessagesVmsWindow : JamLogicWindow
    {
        public DefaultMessagesVmsWindow(DefaultMessagesVmsViewModel viewModel) : base(viewModel)
        {
            this.InitializeComponent();
        }

    }
}

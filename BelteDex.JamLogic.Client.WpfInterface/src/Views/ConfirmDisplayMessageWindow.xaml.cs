/*
 * Code-behind for the confirm-display-message dialog. It passes its view model to the
 * JamLogicWindow base and then loads the window's XAML.
 */
using System.Windows;
using System.Windows.Controls;
using BelteDex.JamLogic.Client.WpfInterface.Infrastructure;
using BelteDex.JamLogic.Client.WpfInterface.ViewModels;

namespace BelteDex.JamLogic.Client.WpfInterface.Views
{
    /// <summary>
    /// Interaction logic for ConfirmDisplayMessageWindow.xaml
    /// </summary>
    public partial class ConfirmDisplayMessageWindow : JamLogicWindow
    {
        public ConfirmDisplayMessageWindow(ConfirmDisplayMessageViewModel viewModel)
            : base(viewModel)
        {
            this.InitializeComponent();
        }
    }
}

/*
 * Code-behind for the debug task details window. It hands its view model to the JamLogicWindow
 * base and then loads the window's XAML.
 */
using System.Windows;
using TaskDialogInterop;
using BelteDex.JamLogic.Client.WpfInterface.Infrastructure;
using BelteDex.JamLogic.Client.WpfInterface.ViewModels;

namespace BelteDex.JamLogic.Client.WpfInterface.Views
{
    /// <summary>
    /// Interaction logic for DebugTaskDetailsWindow.xaml
    /// </summary>
    public partial class DebugTaskDetailsWindow : JamLogicWindow
    {
        public DebugTaskDetailsWindow(DebugTaskDetailsViewModel viewModel) : base(viewModel)
        {
            this.InitializeComponent();
        }
    }
}

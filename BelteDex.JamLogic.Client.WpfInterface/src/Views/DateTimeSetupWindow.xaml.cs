/*
 * Code-behind for the date and time setup window. It hands its view model to the JamLogicWindow
 * base and then loads the window's XAML.
 */
using System.Windows;
using System.Windows.Controls;
using BelteDex.JamLogic.Client.WpfInterface.Infrastructure;
using BelteDex.JamLogic.Client.WpfInterface.ViewModels;

namespace BelteDex.JamLogic.Client.WpfInterface.Views
{
    /// <summary>
    /// Interaction logic for DateTimeSetupWindow.xaml
    /// </summary>
    public partial class DateTimeSetupWindow : JamLogicWindow
    {
        public DateTimeSetupWindow(DateTimeSetupViewModel viewModel)
            : base(viewModel)
        {
            this.InitializeComponent();
        }
    }
}

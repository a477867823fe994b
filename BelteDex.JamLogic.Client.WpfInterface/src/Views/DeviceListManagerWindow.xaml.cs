/*
 * Code-behind for the device list manager window. It hands its view model to the JamLogicWindow
 * base and then loads the window's XAML.
 */
using System.Windows;
using System.Windows.Controls;
using BelteDex.JamLogic.Client.WpfInterface.ViewModels;
using System.Windows.Interop;
using TaskDialogInterop;
using BelteDex.JamLogic.Client.WpfInterface.Infrastructure;

namespace BelteDex.JamLogic.Client.WpfInterface.Views
{
    /// <summary>
    /// Interaction logic for DeviceListManagerWindow.xaml
    /// </summary>
    public partial class DeviceListManagerWindow : JamLogicWindow
    {
        public DeviceListManagerWindow(DeviceListManagerViewModel viewModel) : base(viewModel)
        {
            this.InitializeComponent();
        }
    }
}

/*
 * Code-behind that passes its view model to the base constructor and loads the XAML.
 */
using BelteDex.JamLogic.Client.WpfInterface.ViewModels;

namespace BelteDex.JamLogic.Client.WpfInterface.Views;

public partial class UsbRadarLoggerSetupWindow
{
    public UsbRadarLoggerSetupWindow(UsbRadarLoggerSetupViewModel viewModel)
        : base(viewModel)
    {
        this.InitializeComponent();
    }
}

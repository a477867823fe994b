/*
 * Code-behind that hands its view model to the base class, then loads its layout.
 */
using BelteDex.JamLogic.Client.WpfInterface.ViewModels;

namespace BelteDex.JamLogic.Client.WpfInterface.Views;

public partial class UsbRadarLoggerWindow
{
    public UsbRadarLoggerWindow(UsbRadarLoggerViewModel viewModel)
        : base(viewModel)
    {
        this.InitializeComponent();
    }
}

/*
 * Code-behind that passes the view model to the base class and loads XAML.
 */
using BelteDex.JamLogic.Client.WpfInterface.ViewModels;

namespace BelteDex.JamLogic.Client.WpfInterface.Views;

public partial class UpdatePusherFirmwareWindow
{
    public UpdatePusherFirmwareWindow(UpdatePusherFirmwareViewModel viewModel)
        : base(viewModel)
    {
        this.InitializeComponent();
    }
}

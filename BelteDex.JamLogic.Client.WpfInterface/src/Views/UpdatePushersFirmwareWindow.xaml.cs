/*
 * Code-behind that only forwards its view model to the base constructor and then calls
 * InitializeComponent.
 */
using System.Windows.Controls;

using BelteDex.JamLogic.Client.WpfInterface.ViewModels;

namespace BelteDex.JamLogic.Client.WpfInterface.Views;

public partial class UpdatePushersFirmwareWindow
{
    public UpdatePushersFirmwareWindow(UpdatePushersFirmwareViewModel viewModel)
        : base(viewModel)
    {
        this.InitializeComponent();
    }
}

/*
 * Code-behind that hands its view model to the base constructor, then loads its XAML layout.
 */
using BelteDex.JamLogic.Client.WpfInterface.ViewModels;

namespace BelteDex.JamLogic.Client.WpfInterface.Views;

public partial class UpdateControllerWindow
{
    public UpdateControllerWindow(UpdateControllerViewModel viewModel)
        : base(viewModel)
    {
        this.InitializeComponent();
    }
}

/*
 * Code-behind that only forwards its view model to the base class and loads the XAML.
 */
using BelteDex.JamLogic.Client.WpfInterface.ViewModels;

namespace BelteDex.JamLogic.Client.WpfInterface.Views;

public partial class WazeCustomMessageSelectorWindow
{
    public WazeCustomMessageSelectorWindow(WazeCustomMessageSelectorViewModel viewModel)
        : base(viewModel)
    {
        this.InitializeComponent();
    }
}

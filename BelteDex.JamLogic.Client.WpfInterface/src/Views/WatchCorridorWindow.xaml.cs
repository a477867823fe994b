/*
 * Code-behind that passes its view model to the base constructor and loads XAML.
 */
using BelteDex.JamLogic.Client.WpfInterface.ViewModels;

namespace BelteDex.JamLogic.Client.WpfInterface.Views;

public partial class WatchCorridorWindow
{
    public WatchCorridorWindow(WatchCorridorViewModel viewModel) : base(viewModel)
    {
        this.InitializeComponent();
    }
}

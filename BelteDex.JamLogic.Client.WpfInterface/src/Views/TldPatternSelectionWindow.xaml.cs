/*
 * Code-behind that passes its view model to the base constructor and loads the XAML.
 */
using BelteDex.JamLogic.Client.WpfInterface.ViewModels;

namespace BelteDex.JamLogic.Client.WpfInterface.Views;

public partial class TldPatternSelectionWindow
{
    public TldPatternSelectionWindow(TldPatternSelectionViewModel viewModel)
        : base(viewModel)
    {
        this.InitializeComponent();
    }
}

/*
 * Parameters window that only loads its XAML and passes its view model to the JamLogicWindow base.
 */
using BelteDex.JamLogic.Client.WpfInterface.ViewModels;

namespace BelteDex.JamLogic.Client.WpfInterface.Views;

public partial class MaintenanceParametersWindow : JamLogicWindow
{
    public MaintenanceParametersWindow(MaintenanceParametersViewModel viewModel) : base(viewModel)
    {
        InitializeComponent();
    }
}

using BelteDex.JamLogic.Client.WpfInterface.ViewModels;

namespace BelteDex.JamLogic.Client.WpfInterface.Views;

/// <summary>
/// Organisation options and members, opened by the security manager.
/// </summary>
public partial class OrganisationOptionsWindow : JamLogicWindow
{
    public OrganisationOptionsWindow(OrganisationOptionsViewModel viewModel)
        : base(viewModel)
    {
        InitializeComponent();
    }
}

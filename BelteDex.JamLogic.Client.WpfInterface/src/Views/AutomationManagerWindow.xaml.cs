using BelteDex.JamLogic.Client.WpfInterface.ViewModels;

namespace BelteDex.JamLogic.Client.WpfInterface.Views;

/// <summary>
/// The alert rules and automatic tasks of the organisation, saved together.
/// </summary>
public partial class AutomationManagerWindow : JamLogicWindow
{
  public AutomationManagerWindow(AutomationManagerViewModel viewModel)
    : base(viewModel)
  {
    InitializeComponent();
  }
}

using BelteDex.JamLogic.Client.WpfInterface.ViewModels;

namespace BelteDex.JamLogic.Client.WpfInterface.Views;

/// <summary>
/// The mailing lists and their addresses, saved together.
/// </summary>
public partial class MailingListsEditorWindow : JamLogicWindow
{
  public MailingListsEditorWindow(MailingListsEditorViewModel viewModel)
    : base(viewModel)
  {
    InitializeComponent();
  }
}

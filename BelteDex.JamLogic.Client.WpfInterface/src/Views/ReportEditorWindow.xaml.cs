using BelteDex.JamLogic.Client.WpfInterface.ViewModels;

namespace BelteDex.JamLogic.Client.WpfInterface.Views
{
    /// <summary>
    /// The report editor on the report schema its view model has loaded: the schema's title,
    /// title columns and data columns.
    /// </summary>
    public partial class ReportEditorWindow : JamLogicWindow
    {
        public ReportEditorWindow(ReportEditorViewModel viewModel) : base(viewModel)
        {
            InitializeComponent();
        }
    }
}

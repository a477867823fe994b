using BelteDex.JamLogic.Client.WpfInterface.ViewModels;

namespace BelteDex.JamLogic.Client.WpfInterface.Views
{
    /// <summary>
    /// Interaction logic for ExplorerWindow.xaml
    /// </summary>
    public partial class ExplorerWindow : JamLogicWindow
    {
        /// <summary>
        /// The base receives the view model before InitializeComponent loads the XAML.
        /// </summary>
        public ExplorerWindow(ExplorerViewModel viewModel) : base(viewModel)
        {
            InitializeComponent();
        }
    }
}

using BelteDex.JamLogic.Client.WpfInterface.ViewModels;

namespace BelteDex.JamLogic.Client.WpfInterface.Views
{
    /// <summary>
    /// Interaction logic for ResetPasswordWindow.xaml
    /// </summary>
    public partial class ResetPasswordWindow : JamLogicWindow
    {
        /// <summary>
        /// The base receives the view model before InitializeComponent loads the XAML.
        /// </summary>
        public ResetPasswordWindow(ResetPasswordViewModel viewModel) : base(viewModel)
        {
            InitializeComponent();
        }
    }
}

using System.Windows;
using System.Windows.Input;
using BelteDex.JamLogic.Client.WpfInterface.ViewModels;

namespace BelteDex.JamLogic.Client.WpfInterface.Views
{
    /// <summary>
    /// The WZDx information of a work zone: the lanes (with their restrictions) and the types of
    /// work of its current activity.
    /// </summary>
    public partial class EditWzdxInfosWindow : JamLogicWindow
    {
        public EditWzdxInfosWindow(EditWzdxInfosViewModel viewModel) : base(viewModel)
        {
            InitializeComponent();
        }

        /// <summary>
        /// A lane's order takes the digits its view model lets through.
        /// </summary>
        private void LaneOrder_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ((LaneViewModel)((FrameworkElement)sender).DataContext).RegexMethod(sender, e);
        }
    }
}

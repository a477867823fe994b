/*
 * Code-behind for the device picker window. It wires a new search view model to both the search
 * control and the picker view model, and it releases the folder tree on close.
 */
using System.Windows;
using System.Windows.Interop;
using TaskDialogInterop;
using BelteDex.JamLogic.Client.WpfInterface.Infrastructure;
using BelteDex.JamLogic.Client.WpfInterface.ViewModels;

namespace BelteDex.JamLogic.Client.WpfInterface.Views
{
    /// <summary>
    /// Interaction logic for DevicePickerWindow.xaml
    /// </summary>
    public partial class DevicePickerWindow : JamLogicWindow
    {
        public DevicePickerWindow(DevicePickerViewModel viewModel)
            : base(viewModel)
        {
            InitializeComponent();

            // This must follow InitializeComponent, because SearchControl exists only after the
            // XAML is loaded.
            var searchViewModel = JlContext.ViewModels.CreateSearchViewModel();
            this.SearchControl.DataContext = searchViewModel;

            // The control and the picker view model share the same search instance.
            viewModel.SetSearchViewModel(searchViewModel);

            // The folder tree is released only once the window has closed.
            Closed += (sender, args2) =>
                          {
                              this.FoldersTreeView.Release();
                          };
        }
    }
}

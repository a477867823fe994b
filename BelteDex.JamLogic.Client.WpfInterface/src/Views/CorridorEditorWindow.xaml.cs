/*
 * Code-behind for the corridor editor window. It passes its view model to the base window and then
 * gives that view model the window's map control.
 */
using System.Windows;
using System.Windows.Controls;
using BelteDex.JamLogic.Client.WpfInterface.Infrastructure;
using BelteDex.JamLogic.Client.WpfInterface.Map.GMap;
using BelteDex.JamLogic.Client.WpfInterface.ViewModels;

namespace BelteDex.JamLogic.Client.WpfInterface.Views
{
    /// <summary>
    /// Interaction logic for CorridorEditorWindow.xaml
    /// </summary>
    public partial class CorridorEditorWindow : JamLogicWindow
    {
        public CorridorEditorWindow(CorridorEditorViewModel viewModel)
            : base(viewModel)
        {
            this.InitializeComponent();
            // This must come after InitializeComponent, because the Map element declared in XAML
            // exists only once the markup is loaded.
            viewModel.Map = this.Map;
        }
    }
}

/*
 * Window for choosing an enterprise; it only loads its XAML and hands the view model to the base
 * window, with no logic of its own.
 */
using System.Windows;
using System.Windows.Controls;
using BelteDex.JamLogic.Client.WpfInterface.Infrastructure;
using BelteDex.JamLogic.Client.WpfInterface.ViewModels;

namespace BelteDex.JamLogic.Client.WpfInterface.Views
{
    /// <summary>
    /// Interaction logic for ChooseEnterpriseWindow.xaml
    /// </summary>
    public partial class ChooseEnterpriseWindow : JamLogicWindow
    {
        public ChooseEnterpriseWindow(ChooseEnterpriseViewModel viewModel) : base(viewModel) {
            InitializeComponent();
        }
    }
}

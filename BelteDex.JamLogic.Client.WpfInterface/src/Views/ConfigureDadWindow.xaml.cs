/*
 * Window for configuring the Dad settings; it keeps the view model it was given and otherwise only
 * loads its XAML.
 */
using System.Windows;
using System.Windows.Controls;
using BelteDex.JamLogic.Client.WpfInterface.Infrastructure;
using BelteDex.JamLogic.Client.WpfInterface.ViewModels;

namespace BelteDex.JamLogic.Client.WpfInterface.Views
{
    /// <summary>
    /// Interaction logic for ConfigureDadWindow.xaml
    /// </summary>
    public partial class ConfigureDadWindow : JamLogicWindow
    {
        /// <summary>
        /// Typed reference to the constructor's view model, set before InitializeComponent runs.
        /// </summary>
        ConfigureDadViewModel vm;

        public ConfigureDadWindow(ConfigureDadViewModel viewModel) : base(viewModel)
        {
            vm = viewModel;
            InitializeComponent();
        }
    }
}

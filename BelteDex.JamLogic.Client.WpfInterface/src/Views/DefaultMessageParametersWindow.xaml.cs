/*
 * Code-behind for the default message parameters window. It hands its view model to the
 * JamLogicWindow base and then loads the window's XAML.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using BelteDex.JamLogic.Client.WpfInterface.Infrastructure;
using BelteDex.JamLogic.Client.WpfInterface.ViewModels;

namespace BelteDex.JamLogic.Client.WpfInterface.Views
{
    /// <summary>
    /// Interaction logic for DefaultMessageParametersWindow.xaml
    /// </summary>
    public partial class DefaultMessageParametersWindow : JamLogicWindow
    {
        public DefaultMessageParametersWindow(DefaultMessageParametersViewModel viewModel) : base(viewModel)
        {
            this.InitializeComponent();
        }
    }
}

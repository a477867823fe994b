/*
 * Window for choosing an audio file; it only loads its XAML and hands the view model to the base
 * window, with no logic of its own.
 */
using System.Windows;
using System.Windows.Controls;
using BelteDex.JamLogic.Client.WpfInterface.Infrastructure;
using BelteDex.JamLogic.Client.WpfInterface.ViewModels;

namespace BelteDex.JamLogic.Client.WpfInterface.Views
{
    /// <summary>
    /// Interaction logic for ChooseAudioFileWindow.xaml
    /// </summary>
    public partial class ChooseAudioFileWindow : JamLogicWindow
    {
        public ChooseAudioFileWindow(ChooseAudioFileViewModel viewModel) : base(viewModel) {
            InitializeComponent();
        }
    }
}

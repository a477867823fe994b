/*
 * Builds a window from the XAML markup, passing its ProgramSchedulerManagerViewModel to the
 * JamLogicWindow base constructor.
 */
using System.Windows;
using BelteDex.JamLogic.Client.WpfInterface.ViewModels;
using BelteDex.JamLogic.Client.WpfInterface.Views.Base;

namespace BelteDex.JamLogic.Client.WpfInterface.Views;

public partial class ProgramSchedulerManagerWindow : JamLogicWindow
{
    public ProgramSchedulerManagerWindow(ProgramSchedulerManagerViewModel viewModel) : base(viewModel)
    {
        // Creates the controls declared in the paired XAML file.
        InitializeComponent();
    }
}

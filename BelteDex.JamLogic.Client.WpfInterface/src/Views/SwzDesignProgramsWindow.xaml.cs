/*
 * Code-behind for the SWZ design programs window; it passes the view model to the base window
 * class and loads the markup, with no other logic.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Runtime.CompilerServices;
using BelteDex.JamLogic.Client.WpfInterface.Infrastructure;
using ReactiveUI;
using BelteDex.JamLogic.Client.WpfInterface.ViewModels;
using BelteDex.JamLogic.Model;
using BelteDex.JamLogic.Model.Scheduling;

namespace BelteDex.JamLogic.Client.WpfInterface.Views;

/// <summary>
/// Interaction logic for SwzDesignProgramsWindow.xaml
/// </summary>
public partial class SwzDesignProgramsWindow : JamLogicWindow
{
  public SwzDesignProgramsWindow(SwzDesignProgramsViewModel viewModel)
    : base(viewModel)
  {
    InitializeComponent();
  }
}

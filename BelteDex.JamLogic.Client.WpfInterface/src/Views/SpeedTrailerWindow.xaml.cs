/*
 * Code-behind for the speed trailer window; the view model goes to the JamLogicWindow base
 * constructor, then InitializeComponent builds the XAML content.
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
/// Interaction logic for SpeedTrailerWindow.xaml
/// </summary>
public partial class SpeedTrailerWindow : JamLogicWindow
{
  public SpeedTrailerWindow(SpeedTrailerViewModel viewModel)
    : base(viewModel)
  {
    InitializeComponent();
  }
}

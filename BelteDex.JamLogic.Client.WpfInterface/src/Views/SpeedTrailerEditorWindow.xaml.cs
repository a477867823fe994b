/*
 * Code-behind for the speed trailer editor window: the view model is handed to the JamLogicWindow
 * base before InitializeComponent loads the markup, with no other behavior.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using BelteDex.JamLogic.Client.WpfInterface.ViewModels;
using System.Runtime.CompilerServices;
using BelteDex.JamLogic.Client.WpfInterface.Infrastructure;
using ReactiveUI;
using BelteDex.JamLogic.Model;
using BelteDex.JamLogic.Model.Scheduling;

namespace BelteDex.JamLogic.Client.WpfInterface.Views;

/// <summary>
/// Interaction logic for SpeedTrailerEditorWindow.xaml
/// </summary>
public partial class SpeedTrailerEditorWindow : JamLogicWindow
{
  public SpeedTrailerEditorWindow(SpeedTrailerEditorViewModel viewModel)
    : base(viewModel)
  {
    InitializeComponent();
  }
}

/*
 * Code-behind for the share editor window: the view model goes to the JamLogicWindow base and the
 * markup is then loaded, with no further logic here.
 */
using System.Windows;
using System.Windows.Controls;
using BelteDex.JamLogic.Client.WpfInterface.ViewModels;
using System.Runtime.CompilerServices;
using BelteDex.JamLogic.Client.WpfInterface.Infrastructure;
using ReactiveUI;
using BelteDex.JamLogic.Model;
using BelteDex.JamLogic.Model.Scheduling;

namespace BelteDex.JamLogic.Client.WpfInterface.Views;

/// <summary>
/// Interaction logic for ShareEditorWindow.xaml
/// </summary>
public partial class ShareEditorWindow : JamLogicWindow
{
  public ShareEditorWindow(ShareEditorViewModel viewModel)
    : base(viewModel)
  {
    InitializeComponent();
  }
}

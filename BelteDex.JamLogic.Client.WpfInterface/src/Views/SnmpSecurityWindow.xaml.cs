/*
 * Code-behind for the SNMP security window; it passes the view model to the base window class and
 * then builds the controls defined in XAML.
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
/// Interaction logic for SnmpSecurityWindow.xaml
/// </summary>
public partial class SnmpSecurityWindow : JamLogicWindow
{
  public SnmpSecurityWindow(SnmpSecurityViewModel viewModel)
    : base(viewModel)
  {
    InitializeComponent();
  }
}

/*
 * Code-behind for the schedule report window; it passes the view model to the JamLogicWindow base
 * and then builds the XAML-defined content.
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
/// Interaction logic for ScheduleReportWindow.xaml
/// </summary>
public partial class ScheduleReportWindow : JamLogicWindow
{
  public ScheduleReportWindow(ScheduleReportViewModel viewModel)
    : base(viewModel)
  {
    // Loads the markup for this window, so the controls it declares exist only after this call.
    InitializeComponent();
  }
}

/*
 * Code-behind for the service health status window; besides loading its markup, it attaches a
 * handler that runs when the window closes and checks the view model's connection mode and the
 * window's Result.
 */
using System.Windows;
using System.Windows.Controls;
using BelteDex.JamLogic.Client.WpfInterface.ViewModels;
using BelteDex.JamLogic.Model;
using System.Runtime.CompilerServices;
using BelteDex.JamLogic.Client.WpfInterface.Infrastructure;
using ReactiveUI;
using BelteDex.JamLogic.Model.Scheduling;

namespace BelteDex.JamLogic.Client.WpfInterface.Views;

/// <summary>
/// Interaction logic for ServiceHealthStatusWindow.xaml
/// </summary>
public partial class ServiceHealthStatusWindow : JamLogicWindow
{
  public ServiceHealthStatusWindow(ServiceHealthStatusViewModel viewModel)
    : base(viewModel)
  {
    InitializeComponent();

    // The lambda holds the constructor's viewModel, so it reads the instance given here even if
    // DataContext changes later.
    Closed += (_, _) =>
      {
        // Result is read only when BackgroundConnection is false and Result holds a value.
        if (!viewModel.BackgroundConnection)
          if (Result.HasValue)
          {
            _ = Result.Value;
          }
      };
  }
}

/*
 * Report window with the editor's refresh: every 30 seconds, while DateTimeRange has no dynamic
 * range, its start is recalculated from now.
 */
#nullable enable
using System;
using BelteDex.JamLogic.Client.WpfInterface.ViewModels;

namespace BelteDex.JamLogic.Client.WpfInterface.Views;

/// <summary>
/// Interaction logic for MaintenanceLogReportWindow.xaml
/// </summary>
public partial class MaintenanceLogReportWindow : JamLogicWindow
{
    public MaintenanceLogReportWindow(MaintenanceLogReportViewModel viewModel) : base(viewModel)
    {
        InitializeComponent();
        System.Windows.Threading.DispatcherTimer timer = new System.Windows.Threading.DispatcherTimer();
        timer.Interval = TimeSpan.FromSeconds(30);
        timer.Tick += (sender, args) =>
        {
            if (DateTimeRange.HasNoDynamicRange())
            {
                DateTimeRange.CalculateStartFromNow();
            }
        };

        // Stopping the timer when the window closes ends the periodic refresh.
        Closed += (sender, args) => { timer.Stop(); };

        timer.Start();
    }
}

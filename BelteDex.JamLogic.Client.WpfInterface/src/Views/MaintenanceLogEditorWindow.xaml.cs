/*
 * Maintenance log editor window. A 30-second timer recalculates DateTimeRange's start from now
 * whenever HasNoDynamicRange is true. Finishing an edit on the next-to-last grid row moves the
 * current cell to the last row.
 */
#nullable enable
using System;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using BelteDex.JamLogic.Client.WpfInterface.ViewModels;
using BelteDex.JamLogic.Model;

namespace BelteDex.JamLogic.Client.WpfInterface.Views;

public partial class MaintenanceLogEditorWindow : JamLogicWindow
{
    public MaintenanceLogEditorWindow(MaintenanceLogEditorViewModel viewModel) : base(viewModel)
    {
        InitializeComponent();

        var timer = new DispatcherTimer();

        timer.Interval = TimeSpan.FromSeconds(30);
        // DispatcherTimer ticks run on the UI thread, so the handler can touch DateTimeRange
        // directly.
        timer.Tick += (sender, args) =>
        {
            if (DateTimeRange.HasNoDynamicRange())
            {
                DateTimeRange.CalculateStartFromNow();
            }
        };
        
        // Stopping the timer on Closed keeps it from ticking against a closed window.
        Closed += (sender, args) => { timer.Stop(); };
        
        timer.Start();
        
    }
    
    private void DataGrid_OnRowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
    {
        var dataGrid = sender as DataGrid;
        // Example: with 5 items and row 3 being edited, the current cell moves to item 4, column
        // 0.
        if (dataGrid is not null && 
            dataGrid.SelectedIndex == dataGrid.Items.Count - 2)
        {
            var row = GetRow(dataGrid.Items.Count - 1, dataGrid);
            var cellInfo = new DataGridCellInfo(row.DataContext, dataGrid.Columns[0]);
            dataGrid.CurrentCell = cellInfo;
        }
    }
    
    private DataGridRow GetRow(int index, DataGrid grid)
    {
        // Virtualized rows that are not on screen have no container yet, so this returns null
        // until ScrollIntoView creates one.
        var row = (DataGridRow)grid.ItemContainerGenerator.ContainerFromIndex(index);
        if (row is null)
        {
            grid.ScrollIntoView(grid.Items[index]);
            row = (DataGridRow)grid.ItemContainerGenerator.ContainerFromIndex(index);
        }
        return row;
    }
}

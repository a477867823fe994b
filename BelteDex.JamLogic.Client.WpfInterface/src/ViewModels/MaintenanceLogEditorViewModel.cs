/*
 * Load runs at construction for the single device id, using the date range and search pattern
 * inherited from the filter. Save gives every row this device's id, sends all rows, and then shows
 * the logs that come back. Both commands refill the grid through Replace, which sorts by date.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive;
using BelteDex.JamLogic.Client.WpfInterface.Infrastructure;
using BelteDex.JamLogic.Client.WpfInterface.ViewModels.Arguments;
using BelteDex.JamLogic.Model;
using BelteDex.JamLogic.Model.Containers;
using ReactiveUI;

namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels
{
    /// <summary>
    /// Edits the maintenance logs of one device within a date range: Load reads them, rows are
    /// edited or added in the grid, Save sends them and shows what the server stored.
    /// </summary>
    public class MaintenanceLogEditorViewModel : MaintenanceLogFilterViewModel, IViewModel
    {
        public MaintenanceLogEditorViewModel(MaintenanceLogEditorArgs args)
        {
            Device = args.Device;
            Load = ReactiveCommand.CreateFromTask(async () =>
            {
                Replace(await ReadLogs(new[] { Device.Id }));
            });
            Save = ReactiveCommand.CreateFromTask(async () =>
            {
                foreach (var log in Logs)
                {
                    // Rows added in the grid are given this device's id, so they are saved for
                    // this device along with the loaded ones.
                    log.DeviceId = Device.Id;
                }
                // ToList takes a snapshot of the rows before Replace clears Logs, so clearing
                // cannot affect the list being sent.
                Replace(await JlContext.Client.SaveMaintenanceLogs(Logs.ToList()));
            });
            Close = ReactiveCommand.Create(() => Window.CloseWindow());
            Load.Execute().Subscribe(_ => { }, JlContext.MessageBox.ShowException);
        }

        public IWindow Window { get; set; }

        public Device Device { get; }

        public ObservableCollection<MaintenanceLog> Logs { get; } = new ObservableCollection<MaintenanceLog>();

        public ReactiveCommand<Unit, Unit> Load { get; }
        public ReactiveCommand<Unit, Unit> Save { get; }
        public ReactiveCommand<Unit, Unit> Close { get; }

        /// <summary>
        /// Replace clears the grid, then adds the logs in ascending Date order. OrderBy is stable,
        /// so logs with equal dates keep the order they arrived in.
        /// </summary>
        private void Replace(System.Collections.Generic.IEnumerable<MaintenanceLog> logs)
        {
            Logs.Clear();
            foreach (var log in logs.OrderBy(t => t.Date))
            {
                Logs.Add(log);
            }
        }
    }
}

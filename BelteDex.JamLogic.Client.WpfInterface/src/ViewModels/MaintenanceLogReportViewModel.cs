/*
 * Generate runs once at construction. It reads the logs of every device in the args through the
 * inherited filter and builds one Row per log, sorted by date and labelled with its device's name.
 * Export asks for a target path and writes the CSV lines of the current rows; nothing is written
 * when SaveFile returns false. A failed initial generate is shown in a message box.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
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
    /// The maintenance logs of the selected devices within a date range; Export writes them as CSV.
    /// </summary>
    public class MaintenanceLogReportViewModel : MaintenanceLogFilterViewModel, IViewModel
    {
        public MaintenanceLogReportViewModel(MaintenanceLogReportArgs args)
        {
            // A null selection becomes an empty list, so Generate then asks for an empty set of
            // device ids instead of failing on null.
            Devices = args.SelectedDevices ?? new List<Device>();
            Generate = ReactiveCommand.CreateFromTask(async () =>
            {
                var logs = await ReadLogs(Devices.Select(d => d.Id).ToList());
                Rows.Clear();
                foreach (var log in logs.OrderBy(t => t.Date))
                {
                    // A log whose DeviceId matches none of the devices gets a null name, which
                    // string.Join writes as an empty field.
                    Rows.Add(new Row(Devices.FirstOrDefault(d => d.Id == log.DeviceId)?.Name, log));
                }
            });
            Export = ReactiveCommand.Create(() =>
            {
                if (JlContext.MessageBox.SaveFile(".csv", "CSV (*.csv)|*.csv", out var filePath))
                {
                    // WriteAllLines enumerates the lazy ToCsv sequence here and replaces any file
                    // already at that path.
                    File.WriteAllLines(filePath, ToCsv(Rows));
                }
            });
            Close = ReactiveCommand.Create(() => Window.CloseWindow());
            Generate.Execute().Subscribe(_ => { }, JlContext.MessageBox.ShowException);
        }

        public IWindow Window { get; set; }

        public List<Device> Devices { get; }

        public ObservableCollection<Row> Rows { get; } = new ObservableCollection<Row>();

        public ReactiveCommand<Unit, Unit> Generate { get; }
        public ReactiveCommand<Unit, Unit> Export { get; }
        public ReactiveCommand<Unit, Unit> Close { get; }

        /// <summary>
        /// A header line, then one line per row; fields holding a separator or quote are quoted.
        /// </summary>
        public static IEnumerable<string> ToCsv(IEnumerable<Row> rows)
        {
            // Example: He said "hi" contains a quote, so it is written as "He said ""hi""". A
            // value with no comma, quote or newline is returned unchanged, and null stays null.
            static string Field(string value) =>
                value != null && value.IndexOfAny(new[] { ',', '"', '\n' }) >= 0 ? "\"" + value.Replace("\"", "\"\"") + "\"" : value;

            yield return "Device,Date,Author,Description";
            foreach (var row in rows)
            {
                // The date goes out in its fixed format, to the minute; seconds are dropped.
                yield return string.Join(",", Field(row.DeviceName), row.Log.Date.ToString("yyyy-MM-dd HH:mm"), Field(row.Log.Author), Field(row.Log.Description));
            }
        }

        /// <summary>
        /// Each Row pairs a log with the name of its device so the grid and the CSV export can show
        /// both.
        /// </summary>
        public class Row
        {
            public Row(string deviceName, MaintenanceLog log)
            {
                DeviceName = deviceName;
                Log = log;
            }

            public string DeviceName { get; }
            public MaintenanceLog Log { get; }
        }
    }
}

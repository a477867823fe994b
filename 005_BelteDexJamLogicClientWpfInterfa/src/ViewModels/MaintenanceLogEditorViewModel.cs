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
    public class MaintenanceLogEditorViewModel : ReactiveObject, IViewModel
    {
        private DateTime? _startDate = DateTime.Today.AddMonths(-1);
        private DateTime? _endDate = DateTime.Now;
        private string _searchPattern;

        public MaintenanceLogEditorViewModel(MaintenanceLogEditorArgs args)
        {
            Device = args.Device;
            Load = ReactiveCommand.CreateFromTask(async () =>
            {
                var logs = await JlContext.Client.GetMaintenanceLogs(new[] { Device.Id },
                    StartDate ?? DateTime.MinValue, EndDate ?? DateTime.MaxValue,
                    string.IsNullOrWhiteSpace(SearchPattern) ? null : SearchPattern);
                Replace(logs);
            });
            Save = ReactiveCommand.CreateFromTask(async () =>
            {
                foreach (var log in Logs)
                {
                    log.DeviceId = Device.Id;
                }
                Replace(await JlContext.Client.SaveMaintenanceLogs(Logs.ToList()));
            });
            Close = ReactiveCommand.Create(() => Window.CloseWindow());
            Load.Execute().Subscribe(_ => { }, JlContext.MessageBox.ShowException);
        }

        public IWindow Window { get; set; }

        public Device Device { get; }

        public ObservableCollection<MaintenanceLog> Logs { get; } = new ObservableCollection<MaintenanceLog>();

        public DateTime? StartDate
        {
            get => _startDate;
            set => this.RaiseAndSetIfChanged(ref _startDate, value);
        }

        public DateTime? EndDate
        {
            get => _endDate;
            set => this.RaiseAndSetIfChanged(ref _endDate, value);
        }

        public string SearchPattern
        {
            get => _searchPattern;
            set => this.RaiseAndSetIfChanged(ref _searchPattern, value);
        }

        public ReactiveCommand<Unit, Unit> Load { get; }
        public ReactiveCommand<Unit, Unit> Save { get; }
        public ReactiveCommand<Unit, Unit> Close { get; }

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

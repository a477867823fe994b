using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using BelteDex.JamLogic.Client.WpfInterface.Infrastructure;
using BelteDex.JamLogic.Model;
using ReactiveUI;

namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels
{
    /// <summary>
    /// The filter of the maintenance log windows: a date range (open at an empty end) and a search
    /// pattern (none when blank), applied by ReadLogs.
    /// </summary>
    public abstract class MaintenanceLogFilterViewModel : ReactiveObject
    {
        private DateTime? _startDate = DateTime.Today.AddMonths(-1);
        private DateTime? _endDate = DateTime.Now;
        private string _searchPattern;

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

        /// <summary>
        /// The maintenance logs of the devices that the filter lets through.
        /// </summary>
        protected Task<IEnumerable<MaintenanceLog>> ReadLogs(IEnumerable<int> deviceIds)
        {
            return JlContext.Client.GetMaintenanceLogs(deviceIds, StartDate ?? DateTime.MinValue, EndDate ?? DateTime.MaxValue,
                string.IsNullOrWhiteSpace(SearchPattern) ? null : SearchPattern);
        }
    }
}

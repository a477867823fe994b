using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using BelteDex.JamLogic.Client.WpfInterface.Infrastructure;
using BelteDex.JamLogic.Model.Containers;
using ReactiveUI;

namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels
{
    /// <summary>
    /// The history of the organisation's work zones: one row per work zone, deleted ones included,
    /// with the periods it was active.
    /// </summary>
    public class WorkzoneHistoryViewModel : ReactiveObject, IViewModel
    {
        public IWindow Window { get; set; }

        public ObservableCollection<WorkzoneViewModel> Workzones { get; } = new ObservableCollection<WorkzoneViewModel>();

        /// <summary>
        /// A row of the history: the work zone and its active periods, oldest first
        /// (WorkzoneViewModelToColorConverter greys a deleted or ended zone).
        /// </summary>
        public class WorkzoneViewModel
        {
            public WorkzoneViewModel(WorkzoneDevice workzone, IEnumerable<Period> periods)
            {
                Workzone = workzone;
                Periods = new List<Period>(periods);
            }

            public WorkzoneDevice Workzone { get; }

            public List<Period> Periods { get; }
        }

        /// <summary>
        /// A time a work zone was active; End is DateTime.MaxValue while it still is.
        /// </summary>
        public class Period
        {
            public DateTime Start { get; set; }

            public DateTime End { get; set; } = DateTime.MaxValue;
        }
    }
}

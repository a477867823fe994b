/*
 * LoadMailingLists runs at construction and replaces MailingListList with the server's lists; a
 * failure is shown in a message box. Schedules exist only in this collection. Add creates a row
 * that is handed this view model and selects it. Remove takes the selected row out and is enabled
 * only while a row is selected.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using BelteDex.JamLogic.Client.WpfInterface.Infrastructure;
using BelteDex.JamLogic.Model;
using ReactiveUI;

namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels
{
    /// <summary>
    /// Schedules reports to mailing lists: one row per report schema, periodicity, time and list.
    /// The mailing lists are read from the server when the window opens.
    /// </summary>
    public class ScheduleReportViewModel : ReactiveObject, IViewModel
    {
        /// <summary>
        /// Starting with an empty list means bindings see no choices instead of null before the
        /// load finishes.
        /// </summary>
        private List<MailingList> _mailingListList = new List<MailingList>();
        private ScheduleReportSingleScheduleModel _selectedSchedule;

        public ScheduleReportViewModel()
        {
            LoadMailingLists = ReactiveCommand.CreateFromTask(async () =>
            {
                // Assigning a new list raises the property change; filling the old List in place
                // would not notify bindings.
                MailingListList = (await JlContext.Client.GetMailingLists()).ToList();
            });
            Add = ReactiveCommand.Create(() =>
            {
                // Selecting the new row right away also enables Remove for it.
                var schedule = new ScheduleReportSingleScheduleModel(this);
                Schedules.Add(schedule);
                SelectedSchedule = schedule;
            });
            var canRemove = this.WhenAnyValue(x => x.SelectedSchedule).Select(s => s != null);
            // Remove is enabled only while a row is selected, so this never runs with a null
            // selection.
            Remove = ReactiveCommand.Create(() => { Schedules.Remove(SelectedSchedule); }, canRemove);
            Close = ReactiveCommand.Create(() => Window.CloseWindow());
            LoadMailingLists.Execute().Subscribe(_ => { }, JlContext.MessageBox.ShowException);
        }

        public IWindow Window { get; set; }

        public List<MailingList> MailingListList
        {
            get => _mailingListList;
            set => this.RaiseAndSetIfChanged(ref _mailingListList, value);
        }

        public ObservableCollection<ScheduleReportSingleScheduleModel> Schedules { get; } = new ObservableCollection<ScheduleReportSingleScheduleModel>();

        public ScheduleReportSingleScheduleModel SelectedSchedule
        {
            get => _selectedSchedule;
            set => this.RaiseAndSetIfChanged(ref _selectedSchedule, value);
        }

        public ReactiveCommand<Unit, Unit> LoadMailingLists { get; }
        public ReactiveCommand<Unit, Unit> Add { get; }
        public ReactiveCommand<Unit, Unit> Remove { get; }
        public ReactiveCommand<Unit, Unit> Close { get; }
    }
}

/*
 * Holds the editable settings of one report schedule entry (periodicity, time of day, mailing list
 * and report schema) as observable properties for binding. The constructor wires a Pick command,
 * which opens a modal picker limited to report schemas and stores the first selection. It also
 * seeds the mailing list from the owner.
 */
using ReactiveUI;
using BelteDex.JamLogic.Client.WpfInterface.ViewModels.Arguments;
using BelteDex.JamLogic.Model;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Containers;
using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;

namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels
{
    public class ScheduleReportSingleScheduleModel : ReactiveObject
    {
        private MailingList _mailingList;
        private ReportSchema _reportSchema;
        private PeriodicityMode _periodicity = PeriodicityMode.Daily;
        /// <summary>
        /// A new entry starts as Daily at a zero time of day.
        /// </summary>
        private TimeSpan _time = new TimeSpan(0);


        public ScheduleReportSingleScheduleModel(ScheduleReportViewModel owner)
        {

            Pick = ReactiveCommand.Create(() =>
            {
                var pickerVm = new DevicePickerArgs
                {
                    VisibleTypes = ContainerType.ReportSchema
                };
                var window = JlContext.Presenters.PresentDevicePickerWindow(pickerVm);
                // ShowModal returns a nullable bool, so a null or false result (cancelled) leaves
                // the current schema unchanged.
                if (!(window.ShowModal() ?? false))
                {
                    return;
                }

                var container = pickerVm.SelectedDevices.FirstOrDefault();
                // If no device was selected, container is null, so ReportSchema is set to null.
                ReportSchema = (ReportSchema)container?.Model;
            }
            );

            // The owner's list is read only once here; an empty list leaves MailingList null.
            if (owner.MailingListList.Any())
            {
                MailingList = owner.MailingListList.First();
            }
        }

 

        public PeriodicityMode Periodicity
        {
            get { return _periodicity; }
            // RaiseAndSetIfChanged raises change notification only when the new value differs.
            set { this.RaiseAndSetIfChanged(ref _periodicity, value); }
        }

        public TimeSpan Time
        {
            get { return _time; }
            set { this.RaiseAndSetIfChanged(ref _time, value); }
        }

        public MailingList MailingList
        {
            get { return _mailingList; }
            set { this.RaiseAndSetIfChanged(ref _mailingList, value); }
        }

        public ReportSchema ReportSchema
        {
            get { return _reportSchema; }
            set { this.RaiseAndSetIfChanged(ref _reportSchema, value); }
        }

        public ReactiveCommand<Unit, Unit> Pick { get; private set; }

    }
}

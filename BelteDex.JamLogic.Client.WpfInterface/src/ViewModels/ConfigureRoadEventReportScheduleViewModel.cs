using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using BelteDex.JamLogic.Client.WpfInterface.Infrastructure;
using BelteDex.JamLogic.Model;
using BelteDex.JamLogic.Model.Constants;
using ReactiveUI;

namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels
{
    /// <summary>
    /// The schedule of the road event report: how often and at what time it is sent, and to
    /// which mailing list. The mailing lists are read from the server when the window opens; the
    /// chosen settings stay in this view model for the caller, and Ok closes the window with a
    /// true result.
    /// </summary>
    public class ConfigureRoadEventReportScheduleViewModel : ReactiveObject, IViewModel
    {
        private List<MailingList> _mailingLists = new List<MailingList>();
        private MailingList _mailingList;
        private PeriodicityMode _periodicity = PeriodicityMode.Daily;
        private TimeSpan _time;

        public ConfigureRoadEventReportScheduleViewModel()
        {
            LoadMailingLists = ReactiveCommand.CreateFromTask(async () =>
            {
                MailingLists = (await JlContext.Client.GetMailingLists()).ToList();
                MailingList ??= MailingLists.FirstOrDefault();
            });
            Ok = ReactiveCommand.Create(() => { Window.Result = true; });
            Cancel = ReactiveCommand.Create(() => { Window.Result = false; });
            LoadMailingLists.Execute().Subscribe(_ => { }, JlContext.MessageBox.ShowException);
        }

        public IWindow Window { get; set; }

        public List<MailingList> MailingLists
        {
            get => _mailingLists;
            set => this.RaiseAndSetIfChanged(ref _mailingLists, value);
        }

        public MailingList MailingList
        {
            get => _mailingList;
            set => this.RaiseAndSetIfChanged(ref _mailingList, value);
        }

        public PeriodicityMode Periodicity
        {
            get => _periodicity;
            set => this.RaiseAndSetIfChanged(ref _periodicity, value);
        }

        public TimeSpan Time
        {
            get => _time;
            set => this.RaiseAndSetIfChanged(ref _time, value);
        }

        public ReactiveCommand<Unit, Unit> LoadMailingLists { get; }
        public ReactiveCommand<Unit, Unit> Ok { get; }
        public ReactiveCommand<Unit, Unit> Cancel { get; }
    }
}

/*
 * Reads and sets a device's time zone through tasks launched by DeviceTaskViewModelBase. Receive
 * launches GetDateTime, and when the device's result arrives OnResult fills TimeZone and
 * DeviceDateTime from it. Send launches SetDateTime with whatever TimeZone holds when it runs,
 * whether it was read from the device or picked from TimeZones. Both commands are disabled while
 * IsBusy, which stays true from Launch until the task's feedback reports Done, Error or Canceled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using ReactiveUI;
using BelteDex.JamLogic.Client.WpfInterface.ViewModels.Arguments;
using BelteDex.JamLogic.Model.TaskParams;
using BelteDex.JamLogic.Model.TaskResults;

namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels
{
    /// <summary>
    /// Reads the device's time zone and clock (GetDateTime) and sets its time zone (SetDateTime).
    /// </summary>
    public class DateTimeSetupViewModel : DeviceTaskViewModelBase
    {
        private string _timeZone;
        private DateTime? _deviceDateTime;

        public DateTimeSetupViewModel(DateTimeSetupArgs args)
            : base(args.Device)
        {
            // Only the local machine's zone ids are offered here, but a zone read from the device
            // still goes into TimeZone even if it is not in this list.
            TimeZones = TimeZoneInfo.GetSystemTimeZones().Select(t => t.Id).ToList();
            var notBusy = this.WhenAnyValue(t => t.IsBusy).Select(t => !t);
            Receive = ReactiveCommand.CreateFromTask(() => Launch(new GetDateTimeTaskParam()), notBusy);
            // TimeZone starts null, so Send stays disabled until Receive fills it or the user
            // picks a zone; the lambda reads TimeZone when the command runs, not when it is built.
            Send = ReactiveCommand.CreateFromTask(() => Launch(new SetDateTimeTaskParam { TimeZone = TimeZone }),
                this.WhenAnyValue(t => t.IsBusy, t => t.TimeZone, (busy, zone) => !busy && zone != null));
            Close = ReactiveCommand.Create(() => Window.CloseWindow());
        }

        public List<string> TimeZones { get; }

        public string TimeZone
        {
            get => _timeZone;
            set => this.RaiseAndSetIfChanged(ref _timeZone, value);
        }

        public DateTime? DeviceDateTime
        {
            get => _deviceDateTime;
            private set => this.RaiseAndSetIfChanged(ref _deviceDateTime, value);
        }

        public ReactiveCommand<Unit, Unit> Receive { get; }

        public ReactiveCommand<Unit, Unit> Send { get; }

        public ReactiveCommand<Unit, Unit> Close { get; }

        protected override void OnResult(TaskResult result)
        {
            // A result with a null Result pair leaves both values as they were; First is taken as
            // the zone id and Second as the device's clock.
            if (result is GetDeviceDateTimeResult dateTime && dateTime.Result != null)
            {
                TimeZone = dateTime.Result.First;
                DeviceDateTime = dateTime.Result.Second;
            }
        }
    }
}

/*
 * Drives the DBS tasks of one device through DeviceTaskViewModelBase. SendPassword launches
 * SendDbsPassword with Password and Mode as they stand when the command runs. GetTimeLeft launches
 * GetDbsTimeLeft, and OnResult stores the reported status in TimeLeft. Both launch commands are
 * disabled while IsBusy.
 */
using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using ReactiveUI;
using BelteDex.JamLogic.Client.WpfInterface.ViewModels.Arguments;
using BelteDex.JamLogic.Model;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.TaskParams;
using BelteDex.JamLogic.Model.TaskResults;

namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels
{
    /// <summary>
    /// Sends a DBS password with its mode to a sign (SendDbsPassword) and reads the time it has
    /// left (GetDbsTimeLeft).
    /// </summary>
    public class DbsManagerViewModel : DeviceTaskViewModelBase
    {
        private string _password;
        private DbsMode _mode;
        private DbsTimeLeft _timeLeft;

        public DbsManagerViewModel(DbsManagerArgs args)
            : base(args.Device)
        {
            // Modes lists every DbsMode value for the choice; Mode starts at default(DbsMode), the
            // enum's zero value, until one is picked.
            Modes = Enum.GetValues<DbsMode>();
            var notBusy = this.WhenAnyValue(t => t.IsBusy).Select(t => !t);
            // SendPassword needs the view model not to be busy and a password that is neither null
            // nor empty; clearing the password disables it again.
            SendPassword = ReactiveCommand.CreateFromTask(() => Launch(new SendDbsPasswordTaskParam { Password = Password, Mode = Mode }),
                this.WhenAnyValue(t => t.IsBusy, t => t.Password, (busy, password) => !busy && !string.IsNullOrEmpty(password)));
            GetTimeLeft = ReactiveCommand.CreateFromTask(() => Launch(new GetDbsTimeLeftTaskParam()), notBusy);
            Close = ReactiveCommand.Create(() => Window.CloseWindow());
        }

        public DbsMode[] Modes { get; }

        public string Password
        {
            get => _password;
            set => this.RaiseAndSetIfChanged(ref _password, value);
        }

        public DbsMode Mode
        {
            get => _mode;
            set => this.RaiseAndSetIfChanged(ref _mode, value);
        }

        public DbsTimeLeft TimeLeft
        {
            get => _timeLeft;
            private set => this.RaiseAndSetIfChanged(ref _timeLeft, value);
        }

        public ReactiveCommand<Unit, Unit> SendPassword { get; }

        public ReactiveCommand<Unit, Unit> GetTimeLeft { get; }

        public ReactiveCommand<Unit, Unit> Close { get; }

        protected override void OnResult(TaskResult result)
        {
            // Only a GetDbsTimeLeftResult changes TimeLeft, and every other result from the device
            // is ignored; a null status is stored as it is.
            if (result is GetDbsTimeLeftResult timeLeft)
                TimeLeft = timeLeft.DbsTimeLeftStatus;
        }
    }
}

/*
 * Edits the two SNMP community names of a device. Opening the window launches a read task whose
 * answer comes back on the client's task-result stream and fills AdminName and UserName; Save
 * launches a write task with the current values. Dispose ends the result subscription.
 */
using System;
using System.Reactive;
using System.Reactive.Linq;
using BelteDex.JamLogic.Client.WpfInterface.Infrastructure;
using BelteDex.JamLogic.Client.WpfInterface.ViewModels.Arguments;
using BelteDex.JamLogic.Model.Containers;
using BelteDex.JamLogic.Model.TaskParams;
using BelteDex.JamLogic.Model.TaskResults;
using ReactiveUI;

namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels
{
    /// <summary>
    /// Reads the SNMP community names of the device when opened and sends the edited names on Save.
    /// </summary>
    public class SnmpSecurityViewModel : ReactiveObject, IViewModel, IDisposable
    {
        private readonly IDisposable _resultSubscription;
        private string _adminName;
        private string _userName;

        public SnmpSecurityViewModel(SnmpSecurityArgs args)
        {
            Device = args.Device;
            // Subscribed before Read runs, so the answer to that read has a listener. Each result
            // overwrites both names, including any edits made before it came.
            _resultSubscription = JlContext.Client.TaskResult.OfType<GetCommunityNamesResult>()
                .ObserveOn(JlContext.Scheduler)
                .Subscribe(result =>
                {
                    AdminName = result.AdminName;
                    UserName = result.UserName;
                });
            Read = ReactiveCommand.CreateFromTask(() => JlContext.Client.LaunchTask(new GetCommunityNamesTaskParam { DeviceId = Device.Id }));
            // Result is set only after the write task has been launched; if LaunchTask throws, the
            // window gets no result.
            Save = ReactiveCommand.CreateFromTask(async () =>
            {
                // Sends whatever the two properties hold, which is null until a read result or an
                // edit has set them.
                await JlContext.Client.LaunchTask(new SetCommunityNamesTaskParam { DeviceId = Device.Id, AdminName = AdminName, UserName = UserName });
                Window.Result = true;
            });
            Cancel = ReactiveCommand.Create(() => Window.CloseWindow());
            // Launch failures of the read go to the message box; the names themselves arrive
            // through the subscription.
            Read.Execute().Subscribe(_ => { }, JlContext.MessageBox.ShowException);
        }

        public IWindow Window { get; set; }

        public Device Device { get; }

        public string AdminName
        {
            get => _adminName;
            set => this.RaiseAndSetIfChanged(ref _adminName, value);
        }

        public string UserName
        {
            get => _userName;
            set => this.RaiseAndSetIfChanged(ref _userName, value);
        }

        public ReactiveCommand<Unit, Unit> Read { get; }
        public ReactiveCommand<Unit, Unit> Save { get; }
        public ReactiveCommand<Unit, Unit> Cancel { get; }

        public void Dispose()
        {
            _resultSubscription.Dispose();
        }
    }
}

/*
 * Sends one SetAllLocalUserAccounts task per selected VmsDevice, one device after another, and
 * keeps a result row per device up to date. ExecuteSend builds the account dictionary and
 * registers each device with _launched before launching it. It then writes a Created or Faulted
 * row once the server call returns. OnFeedback is subscribed from construction until Dispose; it
 * matches each incoming feedback to its device through _launched and replaces that device's row.
 * Rows are never edited in place: ShowResult builds a new row and puts it at the old one's
 * position.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;
using ReactiveUI;
using BelteDex.JamLogic.Client.WpfInterface.Infrastructure;
using BelteDex.JamLogic.Model;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Containers;
using BelteDex.JamLogic.Model.TaskParams;

namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels
{
    /// <summary>
    /// Sets the admin, guest and WiFi passwords of the chosen sign controllers. Only the passwords
    /// filled in are sent; each chosen device gets a result row, first waiting, then created once
    /// the server has accepted its task (faulted when it refused it), then its task's state as its
    /// feedback reports it.
    /// </summary>
    public class ChangeControllerPasswordsViewModel : ReactiveObject, IViewModel, IDisposable
    {
        /// <summary>
        /// Links launched tasks to their devices. Launching is called before the awaited
        /// LaunchTask, so feedback that arrives during the await can already be matched in
        /// OnFeedback.
        /// </summary>
        private readonly LaunchedTasks<Device> _launched = new LaunchedTasks<Device>();
        private readonly IDisposable _feedbackSubscription;
        private string _adminPass = string.Empty;
        private string _guestPass = string.Empty;
        private string _wiFiPass = string.Empty;

        public ChangeControllerPasswordsViewModel()
        {
            Devices = JlContext.Client.Containers.Items.OfType<VmsDevice>().OrderBy(t => t.Name)
                .Select(t => new IsSelectedViewModel<Device>(t)).ToList();
            // Send stays disabled while all three fields are empty; filling in only the WiFi
            // password is enough to enable it.
            var anyPassword = this.WhenAnyValue(t => t.AdminPass, t => t.GuestPass, t => t.WiFiPass)
                .Select(t => !string.IsNullOrEmpty(t.Item1) || !string.IsNullOrEmpty(t.Item2) || !string.IsNullOrEmpty(t.Item3));
            Send = ReactiveCommand.CreateFromTask(ExecuteSend, anyPassword);
            Close = ReactiveCommand.Create(() => Window.CloseWindow());
            // Only feedback of this task type is observed, and it is delivered on
            // JlContext.Scheduler before OnFeedback touches Results.
            _feedbackSubscription = JlContext.Client.TaskFeedback.Where(t => t.TaskType == TaskType.SetAllLocalUserAccounts)
                .ObserveOn(JlContext.Scheduler).SubscribeEx(OnFeedback);
        }

        public IWindow Window { get; set; }

        public List<IsSelectedViewModel<Device>> Devices { get; }

        public ObservableCollection<ChangeControllerPasswordsDeviceViewModel> Results { get; } = new ObservableCollection<ChangeControllerPasswordsDeviceViewModel>();

        public string AdminPass
        {
            get => _adminPass;
            set => this.RaiseAndSetIfChanged(ref _adminPass, value);
        }

        public string GuestPass
        {
            get => _guestPass;
            set => this.RaiseAndSetIfChanged(ref _guestPass, value);
        }

        public string WiFiPass
        {
            get => _wiFiPass;
            set => this.RaiseAndSetIfChanged(ref _wiFiPass, value);
        }

        public ReactiveCommand<Unit, Unit> Send { get; }
        public ReactiveCommand<Unit, Unit> Close { get; }

        private async Task ExecuteSend()
        {
            // One dictionary serves every device and holds only the filled-in fields; with just
            // the guest field filled in, its single entry is guest.
            var accounts = new Dictionary<string, string>();
            if (!string.IsNullOrEmpty(AdminPass)) accounts["admin"] = AdminPass;
            if (!string.IsNullOrEmpty(GuestPass)) accounts["guest"] = GuestPass;
            if (!string.IsNullOrEmpty(WiFiPass)) accounts["wifi"] = WiFiPass;

            // Each send starts over: the rows of the previous send are dropped, and
            // _launched.ClearWaiting runs before new devices are registered.
            Results.Clear();
            _launched.ClearWaiting();
            // Devices are launched in turn, each awaited before the next; with none selected
            // nothing is sent and Results stays empty.
            foreach (var device in Devices.Where(t => t.IsSelected).Select(t => t.Model))
            {
                var row = ShowResult(device, ScheduledTaskStatus.WaitingToRun, null);
                _launched.Launching(device);
                ScheduledTaskStatus status;
                try
                {
                    await JlContext.Client.LaunchTask(new SetAllLocalUserAccountsTaskParam { DeviceId = device.Id, Accounts = accounts });
                    status = ScheduledTaskStatus.Created;
                }
                catch (Exception)
                {
                    // Any failure of the launch marks the device refused and its row faulted; the
                    // loop still goes on to the next device.
                    _launched.Refused(device);
                    status = ScheduledTaskStatus.Faulted;
                }

                // Unless its task's feedback has already replaced the row.
                if (Results.Contains(row))
                    ShowResult(device, status, row);
            }
        }

        /// <summary>
        /// Each feedback of a device's task shows on the device's row.
        /// </summary>
        private void OnFeedback(TaskFeedback feedback)
        {
            // Feedback for a task this window did not launch is ignored.
            if (!_launched.TryGetItem(feedback, out var device))
                return;
            var row = Results.FirstOrDefault(t => t.Device == device);
            // With no row for the device, for example when it was left out of a later send,
            // nothing is shown.
            if (row != null)
            {
                var outcome = TaskOutcome.FromFeedback(feedback, device.Id);
                ShowResult(device, outcome.TaskResult, row, outcome.UserResult);
            }
        }

        private ChangeControllerPasswordsDeviceViewModel ShowResult(Device device, ScheduledTaskStatus status, ChangeControllerPasswordsDeviceViewModel previous,
            UserScheduledDeviceTaskStatus userResult = UserScheduledDeviceTaskStatus.Unknown)
        {
            var row = new ChangeControllerPasswordsDeviceViewModel(new ScheduledDeviceTaskResults
            {
                DeviceId = device.Id,
                TaskType = TaskType.SetAllLocalUserAccounts,
                TaskResult = status,
                UserResult = userResult,
                Lastupdate = DateTime.UtcNow
            }, device);
            // A replacement keeps the row's position. Previous must still be in Results, which
            // both callers ensure: ExecuteSend checks Contains, and OnFeedback found the row
            // there.
            if (previous == null)
                Results.Add(row);
            else
                Results[Results.IndexOf(previous)] = row;
            return row;
        }

        public void Dispose()
        {
            // Ends the feedback subscription, so OnFeedback is no longer called.
            _feedbackSubscription.Dispose();
        }
    }
}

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
    /// the server has accepted its task (faulted when it refused it).
    /// </summary>
    public class ChangeControllerPasswordsViewModel : ReactiveObject, IViewModel
    {
        private string _adminPass = string.Empty;
        private string _guestPass = string.Empty;
        private string _wiFiPass = string.Empty;

        public ChangeControllerPasswordsViewModel()
        {
            Devices = JlContext.Client.Containers.Items.OfType<VmsDevice>().OrderBy(t => t.Name)
                .Select(t => new IsSelectedViewModel<Device>(t)).ToList();
            var anyPassword = this.WhenAnyValue(t => t.AdminPass, t => t.GuestPass, t => t.WiFiPass)
                .Select(t => !string.IsNullOrEmpty(t.Item1) || !string.IsNullOrEmpty(t.Item2) || !string.IsNullOrEmpty(t.Item3));
            Send = ReactiveCommand.CreateFromTask(ExecuteSend, anyPassword);
            Close = ReactiveCommand.Create(() => Window.CloseWindow());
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
            var accounts = new Dictionary<string, string>();
            if (!string.IsNullOrEmpty(AdminPass)) accounts["admin"] = AdminPass;
            if (!string.IsNullOrEmpty(GuestPass)) accounts["guest"] = GuestPass;
            if (!string.IsNullOrEmpty(WiFiPass)) accounts["wifi"] = WiFiPass;

            Results.Clear();
            foreach (var device in Devices.Where(t => t.IsSelected).Select(t => t.Model))
            {
                var row = ShowResult(device, ScheduledTaskStatus.WaitingToRun, null);
                ScheduledTaskStatus status;
                try
                {
                    await JlContext.Client.LaunchTask(new SetAllLocalUserAccountsTaskParam { DeviceId = device.Id, Accounts = accounts });
                    status = ScheduledTaskStatus.Created;
                }
                catch (Exception)
                {
                    status = ScheduledTaskStatus.Faulted;
                }

                ShowResult(device, status, row);
            }
        }

        private ChangeControllerPasswordsDeviceViewModel ShowResult(Device device, ScheduledTaskStatus status, ChangeControllerPasswordsDeviceViewModel previous)
        {
            var row = new ChangeControllerPasswordsDeviceViewModel(new ScheduledDeviceTaskResults
            {
                DeviceId = device.Id,
                TaskType = TaskType.SetAllLocalUserAccounts,
                TaskResult = status,
                UserResult = UserScheduledDeviceTaskStatus.Unknown,
                Lastupdate = DateTime.UtcNow
            }, device);
            if (previous == null)
                Results.Add(row);
            else
                Results[Results.IndexOf(previous)] = row;
            return row;
        }
    }
}

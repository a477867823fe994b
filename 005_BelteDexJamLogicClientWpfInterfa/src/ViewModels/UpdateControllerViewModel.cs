using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;
using ReactiveUI;
using BelteDex.Utilities;
using BelteDex.JamLogic.Client.WpfInterface.Infrastructure;
using BelteDex.JamLogic.Model;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Containers;
using BelteDex.JamLogic.Model.TaskParams;
using BelteDex.JamLogic.Model.TaskResults;

namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels
{
    /// <summary>
    /// Updates the controller firmware of the chosen signs. Each row shows its device's update:
    /// created once the server accepted the task (faulted when it refused it), then the results the
    /// device reports for it.
    /// </summary>
    public class UpdateControllerViewModel : ReactiveObject, IViewModel, IDisposable
    {
        private readonly IDisposable _results;

        public UpdateControllerViewModel()
        {
            Devices = JlContext.Client.Containers.Items.OfType<VmsDevice>().OrderBy(t => t.Name)
                .Select(t => new IsSelectedViewModel<UpdateControllerDeviceViewModel>(new UpdateControllerDeviceViewModel(t))).ToList();
            Update = ReactiveCommand.CreateFromTask(ExecuteUpdate);
            Close = ReactiveCommand.Create(() => Window.CloseWindow());
            _results = RxHelpers.SubscribeEx(JlContext.Client.TaskResult.ObserveOn(JlContext.Scheduler), OnTaskResult);
        }

        public IWindow Window { get; set; }

        public List<IsSelectedViewModel<UpdateControllerDeviceViewModel>> Devices { get; }

        public ReactiveCommand<Unit, Unit> Update { get; }
        public ReactiveCommand<Unit, Unit> Close { get; }

        private async Task ExecuteUpdate()
        {
            foreach (var row in Devices.Where(t => t.IsSelected).Select(t => t.Model))
            {
                ScheduledTaskStatus status;
                try
                {
                    await JlContext.Client.LaunchTask(new UpdateVipComponentTaskParam { DeviceId = row.DeviceId });
                    status = ScheduledTaskStatus.Created;
                }
                catch (Exception)
                {
                    status = ScheduledTaskStatus.Faulted;
                }

                row.UpdateResult(new ScheduledDeviceTaskResults
                {
                    DeviceId = row.DeviceId,
                    TaskType = TaskType.UpdateVipComponent,
                    TaskResult = status,
                    UserResult = UserScheduledDeviceTaskStatus.Unknown,
                    Lastupdate = DateTime.UtcNow
                });
                // UpdateResult raises no change of the derived status text.
                row.RaisePropertyChanged(nameof(row.TaskStatus));
            }
        }

        private void OnTaskResult(TaskResult result)
        {
            if (result.TaskType != TaskType.UpdateVipComponent)
                return;
            var row = Devices.FirstOrDefault(t => t.Model.DeviceId == result.DeviceId)?.Model;
            if (row == null)
                return;
            row.UpdateResult(new ScheduledDeviceTaskResults
            {
                DeviceId = result.DeviceId,
                TaskType = result.TaskType,
                TaskResult = ScheduledTaskStatus.Completed,
                UserResult = UserScheduledDeviceTaskStatus.Success,
                Lastupdate = DateTime.UtcNow,
                Progress = 100
            });
            row.RaisePropertyChanged(nameof(row.TaskStatus));
        }

        public void Dispose()
        {
            _results.Dispose();
        }
    }
}

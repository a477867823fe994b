using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading.Tasks;
using DynamicData;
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
    /// created once the server accepted the task (faulted when it refused it), then, once a result
    /// names the device's task, that task's state as its feedback reports it.
    /// </summary>
    public class UpdateControllerViewModel : ReactiveObject, IViewModel, IDisposable
    {
        private readonly CompositeDisposable _results = new CompositeDisposable();

        public UpdateControllerViewModel()
        {
            Devices = JlContext.Client.Containers.Items.OfType<VmsDevice>().OrderBy(t => t.Name)
                .Select(t => new IsSelectedViewModel<UpdateControllerDeviceViewModel>(new UpdateControllerDeviceViewModel(t))).ToList();
            Update = ReactiveCommand.CreateFromTask(ExecuteUpdate);
            Close = ReactiveCommand.Create(() => Window.CloseWindow());
            _results.Add(RxHelpers.SubscribeEx(JlContext.Client.TaskResult.ObserveOn(JlContext.Scheduler), OnTaskResult));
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
            _results.Add(RxHelpers.SubscribeEx(JlContext.Client.TaskFeedbacks.WatchValue(result.TaskId).ObserveOn(JlContext.Scheduler), feedback =>
            {
                row.UpdateResult(TaskOutcome.FromFeedback(feedback, result.DeviceId));
                row.RaisePropertyChanged(nameof(row.TaskStatus));
            }));
        }

        public void Dispose()
        {
            _results.Dispose();
        }
    }
}

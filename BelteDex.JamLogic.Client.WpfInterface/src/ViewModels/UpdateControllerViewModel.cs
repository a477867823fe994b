/*
 * Launches controller firmware updates for the checked sign rows and shows each row's progress.
 * Rows are built once from the client's VMS devices. ExecuteUpdate registers each checked row with
 * _launched, launches its task and shows a first status, while OnFeedback shows every later
 * feedback on the row that _launched finds for it. Dispose ends the feedback subscription.
 */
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

namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels
{
    /// <summary>
    /// Updates the controller firmware of the chosen signs. Each row shows its device's update:
    /// created once the server accepted the task (faulted when it refused it), then its task's
    /// state as its feedback reports it.
    /// </summary>
    public class UpdateControllerViewModel : ReactiveObject, IViewModel, IDisposable
    {
        /// <summary>
        /// Links launched rows to the feedback of their tasks; it is shared by ExecuteUpdate and
        /// OnFeedback.
        /// </summary>
        private readonly LaunchedTasks<UpdateControllerDeviceViewModel> _launched = new LaunchedTasks<UpdateControllerDeviceViewModel>();
        private readonly IDisposable _feedbackSubscription;

        public UpdateControllerViewModel()
        {
            // A snapshot sorted by name: only VmsDevice containers present at construction get a
            // row.
            Devices = JlContext.Client.Containers.Items.OfType<VmsDevice>().OrderBy(t => t.Name)
                .Select(t => new IsSelectedViewModel<UpdateControllerDeviceViewModel>(new UpdateControllerDeviceViewModel(t))).ToList();
            Update = ReactiveCommand.CreateFromTask(ExecuteUpdate);
            Close = ReactiveCommand.Create(() => Window.CloseWindow());
            // Only feedback of UpdateVipComponent tasks passes; it is filtered before being moved
            // to the scheduler.
            _feedbackSubscription = JlContext.Client.TaskFeedback.Where(t => t.TaskType == TaskType.UpdateVipComponent)
                .ObserveOn(JlContext.Scheduler).SubscribeEx(OnFeedback);
        }

        public IWindow Window { get; set; }

        public List<IsSelectedViewModel<UpdateControllerDeviceViewModel>> Devices { get; }

        public ReactiveCommand<Unit, Unit> Update { get; }
        public ReactiveCommand<Unit, Unit> Close { get; }

        private async Task ExecuteUpdate()
        {
            _launched.ClearWaiting();
            // Rows are launched one after another; the next launch starts only once the previous
            // one has been accepted or refused.
            foreach (var row in Devices.Where(t => t.IsSelected).Select(t => t.Model))
            {
                // Registered before LaunchTask is awaited, so _launched already knows the row
                // while the launch is pending.
                _launched.Launching(row);
                ScheduledTaskStatus status;
                try
                {
                    await JlContext.Client.LaunchTask(new UpdateVipComponentTaskParam { DeviceId = row.DeviceId });
                    status = ScheduledTaskStatus.Created;
                }
                catch (Exception)
                {
                    // Any exception counts as a refusal: the row shows Faulted and the loop goes
                    // on with the next row.
                    _launched.Refused(row);
                    status = ScheduledTaskStatus.Faulted;
                }

                // Unless its task's feedback has already reached the row.
                if (status == ScheduledTaskStatus.Faulted || _launched.IsWaiting(row))
                    ShowResult(row, new ScheduledDeviceTaskResults
                    {
                        DeviceId = row.DeviceId,
                        TaskType = TaskType.UpdateVipComponent,
                        TaskResult = status,
                        UserResult = UserScheduledDeviceTaskStatus.Unknown,
                        Lastupdate = DateTime.UtcNow
                    });
            }
        }

        /// <summary>
        /// Each feedback of a device's task shows on the device's row.
        /// </summary>
        private void OnFeedback(TaskFeedback feedback)
        {
            // Feedback that _launched cannot match to a row is ignored.
            if (_launched.TryGetItem(feedback, out var row))
                ShowResult(row, TaskOutcome.FromFeedback(feedback, row.DeviceId));
        }

        /// <summary>
        /// Replaces the row's result, either with Created or Faulted from ExecuteUpdate or with the
        /// status TaskOutcome maps from a feedback.
        /// </summary>
        private static void ShowResult(UpdateControllerDeviceViewModel row, ScheduledDeviceTaskResults result)
        {
            row.UpdateResult(result);
            // UpdateResult raises no change of the derived status text.
            row.RaisePropertyChanged(nameof(row.TaskStatus));
        }

        public void Dispose()
        {
            _feedbackSubscription.Dispose();
        }
    }
}

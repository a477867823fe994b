using System;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading.Tasks;
using ReactiveUI;
using BelteDex.JamLogic.Client.WpfInterface.Infrastructure;
using BelteDex.JamLogic.Model;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Containers;
using BelteDex.JamLogic.Model.TaskParams;
using BelteDex.JamLogic.Model.TaskResults;
using BelteDex.Utilities;
using TaskStatus = BelteDex.JamLogic.Model.Constants.TaskStatus;

namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels
{
    /// <summary>
    /// Base of the dialogs that send tasks to one device (date and time, default message
    /// parameters, DBS, DAD): launches a task, shows its progress from the server's feedback and
    /// hands the device's results to OnResult. IsBusy is true from launch until the task ends.
    /// </summary>
    public abstract class DeviceTaskViewModelBase : ReactiveObject, IViewModel, IDisposable
    {
        private readonly CompositeDisposable _subscriptions = new CompositeDisposable();
        private int? _taskId;
        private TaskType? _pendingType;
        private bool _isBusy;
        private string _progressText;

        protected DeviceTaskViewModelBase(ContainerBase device)
        {
            Device = device;
            _subscriptions.Add(RxHelpers.SubscribeEx(JlContext.Client.TaskFeedback.ObserveOn(JlContext.Scheduler), OnFeedback));
            _subscriptions.Add(RxHelpers.SubscribeEx(
                JlContext.Client.TaskResult.Where(t => t.DeviceId == Device?.Id).ObserveOn(JlContext.Scheduler), OnResult));
        }

        public IWindow Window { get; set; }

        public ContainerBase Device { get; }

        public bool IsBusy
        {
            get => _isBusy;
            private set => this.RaiseAndSetIfChanged(ref _isBusy, value);
        }

        public string ProgressText
        {
            get => _progressText;
            private set => this.RaiseAndSetIfChanged(ref _progressText, value);
        }

        protected Task Launch(TaskParam param)
        {
            IsBusy = true;
            _taskId = null;
            _pendingType = param.TaskType;
            param.DeviceId = Device.Id;
            ProgressText = LocalizationResource.PleaseWait;
            return JlContext.Client.LaunchTask(param);
        }

        /// <summary>
        /// The first feedback of the launched task's type names its id; later feedback of that id
        /// updates the progress until Done, Error or Canceled.
        /// </summary>
        private void OnFeedback(TaskFeedback feedback)
        {
            if (_taskId == null && feedback.TaskType == _pendingType)
                _taskId = feedback.TaskId;
            if (feedback.TaskId != _taskId)
                return;

            if (feedback.Details?.Progress.Count > 0 && feedback.Details.Progress[0].Status != null)
                ProgressText = feedback.Details.Progress[0].Status;
            if (feedback.Status is TaskStatus.Done or TaskStatus.Error or TaskStatus.Canceled)
            {
                IsBusy = false;
                _pendingType = null;
                if (feedback.Status != TaskStatus.Done)
                    ProgressText = LocalizationResource.Fail;
            }
        }

        protected virtual void OnResult(TaskResult result)
        {
        }

        public virtual void Dispose()
        {
            _subscriptions.Dispose();
        }
    }
}

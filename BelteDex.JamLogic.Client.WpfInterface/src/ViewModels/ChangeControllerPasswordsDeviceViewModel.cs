/*
 * Holds one device's scheduled-task result for display in the WPF client. The constructor copies
 * the device id, outer and user-level statuses, task type and last update time from a
 * ScheduledDeviceTaskResults, and keeps the given Device. The settable properties notify bindings
 * through ReactiveUI's RaiseAndSetIfChanged. TaskStatus and DeviceName are computed from the
 * stored fields each time they are read.
 */
using System;
using ReactiveUI;
using BelteDex.JamLogic.Model;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Containers;

namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels
{
  public class ChangeControllerPasswordsDeviceViewModel : ReactiveObject
  {
    private Device _device;
    private int _deviceId;
    private ScheduledTaskStatus _taskResult;
    private UserScheduledDeviceTaskStatus _taskResultSecond;
    private TaskType _taskType;
    private DateTime _lastUpdate;

    public ChangeControllerPasswordsDeviceViewModel(ScheduledDeviceTaskResults result, Device device)
    {
      // Assigns the backing fields directly rather than going through the setters, so no change
      // notifications are raised during construction.
      _deviceId = result.DeviceId;
      _taskResult = result.TaskResult;
      _taskResultSecond = result.UserResult;
      _lastUpdate = result.Lastupdate;
      _taskType = result.TaskType;
      _device = device;
    }
    public string TaskStatus
    {
      get
      {
        // The outer status picks the text, and the user-level status is consulted only for
        // Completed; for example, Completed with ConnectionError yields the ConnectionError text.
        // Retry shows the Running text, and any unlisted value falls back to Unknown.
        return _taskResult switch
        {
          ScheduledTaskStatus.Completed => _taskResultSecond switch
          {
            UserScheduledDeviceTaskStatus.Success => LocalizationResource.Success,
            UserScheduledDeviceTaskStatus.Timeout => LocalizationResource.Timeout,
            UserScheduledDeviceTaskStatus.NotSupported => LocalizationResource.NotSupported,
            UserScheduledDeviceTaskStatus.Error => LocalizationResource.Error,
            UserScheduledDeviceTaskStatus.ConnectionError => LocalizationResource.ConnectionError,
            UserScheduledDeviceTaskStatus.Unknown => LocalizationResource.Unknown,
            _ => LocalizationResource.Unknown
          },
          ScheduledTaskStatus.Unknown => LocalizationResource.Unknown,
          ScheduledTaskStatus.Canceled => LocalizationResource.Canceled,
          ScheduledTaskStatus.Created => LocalizationResource.Created,
          ScheduledTaskStatus.Faulted => LocalizationResource.Faulted,
          ScheduledTaskStatus.Nothing => LocalizationResource.Nothing,
          ScheduledTaskStatus.Running => LocalizationResource.Running,
          ScheduledTaskStatus.Retry => LocalizationResource.Running,
          ScheduledTaskStatus.WaitingToRun => LocalizationResource.WaitingToRun,
          _ => LocalizationResource.Unknown
        };
      }
    }

    public Device Device
    {

      get { return _device; }
      set { this.RaiseAndSetIfChanged(ref _device, value); }
    }

    public string DeviceName
    {
      // Reads Name from the current device on every call, so a device must be set before this is
      // read.
      get { return _device.Name; }
    }
    public int DeviceId
    {
      get { return _deviceId; }
      set { this.RaiseAndSetIfChanged(ref _deviceId, value); }
    }

    public ScheduledTaskStatus TaskResult
    {
      get { return _taskResult; }
      set { this.RaiseAndSetIfChanged(ref _taskResult, value); }
    }

    public UserScheduledDeviceTaskStatus TaskResultSecond
    {
      get { return _taskResultSecond; }
      set { this.RaiseAndSetIfChanged(ref _taskResultSecond, value); }
    }
    public TaskType TaskType
    {
      get { return _taskType; }
      set { this.RaiseAndSetIfChanged(ref _taskType, value); }
    }
    public DateTime LastUpdate
    {
      // Conversion to local time through JlContext.Client.ToLocalTime happens on each read; the
      // setter stores the value exactly as given.
      get { return JlContext.Client.ToLocalTime(this._lastUpdate); }
      set { this.RaiseAndSetIfChanged(ref _lastUpdate, value); }
    }
  }
}

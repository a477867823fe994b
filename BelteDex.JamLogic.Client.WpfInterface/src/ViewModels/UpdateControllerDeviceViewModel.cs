/*
 * Backs one device's row in a controller update view. It holds the device and its latest scheduled
 * task result and progress, and raises ReactiveUI change notifications for each bindable property.
 * The constructor starts everything at Unknown, with zero progress and an empty status, and
 * UpdateResult then overwrites those values from each new ScheduledDeviceTaskResults. While the
 * stored status is empty, TaskStatus derives a localized label from TaskResult, UserResult and
 * Text, and it sets TextColor as a side effect of being read. PercentCompleted switches between
 * the progress and text displays, and LastUpdate converts its stored time on every read.
 */
using ReactiveUI;
using System;
using System.Reactive;
using System.Windows;
using BelteDex.JamLogic.Model;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Containers;

namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels
{
    /// <summary>
    /// Every setter goes through RaiseAndSetIfChanged, so PropertyChanged fires only when the new
    /// value differs from the field.
    /// </summary>
    public class UpdateControllerDeviceViewModel : ReactiveObject
    {
        Device _device;
        /// <summary>
        /// An empty string means TaskStatus is computed on read. A non-empty value stored through
        /// the setter is returned as it is.
        /// </summary>
        string _taskStatus = string.Empty;
        int _deviceId;
        int _taskId;
        string _text;
        float _percentCompleted;
        /// <summary>
        /// Starts Hidden, so no progress bar shows until PercentCompleted is set above zero.
        /// </summary>
        Visibility _progressVisible = Visibility.Hidden;
        Visibility _textVisible;
        /// <summary>
        /// Stays white until TaskStatus is first read, because the TaskStatus getter replaces it
        /// with a new brush that matches the status.
        /// </summary>
        System.Windows.Media.SolidColorBrush _textColor = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.White);
        ScheduledTaskStatus _taskResult;
        UserScheduledDeviceTaskStatus _userResult;
        TaskType _taskType;
        /// <summary>
        /// Holds the time as it was set. The LastUpdate getter returns it converted, so the field
        /// and the property can differ.
        /// </summary>
        DateTime _lastUpdate;
        /// <summary>
        /// Reads device.Id, so a null device throws here. TaskId is not set and stays 0. Setting
        /// PercentCompleted to 0 keeps the progress display hidden and makes the text display
        /// visible.
        /// </summary>
        public UpdateControllerDeviceViewModel(Device device)
        {
            Device = device;
            DeviceId = device.Id;
            TaskResult = ScheduledTaskStatus.Unknown;
            UserResult = UserScheduledDeviceTaskStatus.Unknown;
            TaskType = TaskType.Unknown;
            LastUpdate = DateTime.UtcNow;
            PercentCompleted = 0;
            TaskStatus = string.Empty;
        }

        /// <summary>
        /// TaskId is left untouched. Progress goes through PercentCompleted, which also chooses the
        /// visible display: a Progress of 0.4 shows the bar and hides the text.
        /// </summary>
        public void UpdateResult(ScheduledDeviceTaskResults result)
        {
            TaskResult = result.TaskResult;
            UserResult = result.UserResult;
            LastUpdate = result.Lastupdate;
            TaskType = result.TaskType;
            PercentCompleted = result.Progress;
            Text = result.Text;
        }

        public string TaskStatus
        {
            get
            {
                // The label is computed only while the stored status is empty. Reading it assigns
                // TextColor, which raises TextColor's own change notification.
                if (_taskStatus == string.Empty)
                {
                    // For completed tasks the user-facing result decides first. Only Error with
                    // non-empty Text and unlisted user results go on to the code below.
                    if(TaskResult == ScheduledTaskStatus.Completed)
                    {
                        switch(UserResult)
                        {
                            case UserScheduledDeviceTaskStatus.Success:
                                TextColor = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.LimeGreen);
                                return LocalizationResource.Success;
                            case UserScheduledDeviceTaskStatus.Timeout:
                                TextColor = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Red);
                                return LocalizationResource.Timeout;
                            case UserScheduledDeviceTaskStatus.ConnectionError:
                                TextColor = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Red);
                                return LocalizationResource.ConnectionError;
                            case UserScheduledDeviceTaskStatus.NotSupported:
                                TextColor = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Red);
                                return LocalizationResource.NotSupported;
                            // An error sets red and falls through to Text; with no Text it shows
                            // the error text.
                            case UserScheduledDeviceTaskStatus.Error:
                                TextColor = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Red);
                                if (string.IsNullOrEmpty(Text)) return LocalizationResource.Error;
                                break;
                            case UserScheduledDeviceTaskStatus.Unknown:
                                TextColor = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.White);
                                return LocalizationResource.Unknown;
                            // An unlisted user result turns the text green and continues. With no
                            // Text, the switch below then yields Completed, because TaskResult is
                            // Completed on this path.
                            default:
                                TextColor = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.LimeGreen);
                                break;
                        }
                    }
                    // Text takes priority over the task-state label. Only CRLF pairs become
                    // spaces, so "a\r\nb" shows as "a b" while a lone \n stays. TextColor is not
                    // assigned on this path, so it keeps its current brush, which is red after an
                    // Error.
                    if (! string.IsNullOrEmpty(Text)) return Text.Replace("\r\n", " ");

                    switch(TaskResult)
                    {
                        case ScheduledTaskStatus.Canceled:
                            TextColor = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Red);
                            return LocalizationResource.Canceled;
                        case ScheduledTaskStatus.Created:
                            TextColor = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.LimeGreen);
                            return LocalizationResource.Created;
                        case ScheduledTaskStatus.Faulted:
                            TextColor = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Red);
                            return LocalizationResource.Faulted;
                        case ScheduledTaskStatus.Nothing:
                            TextColor = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.LimeGreen);
                            return LocalizationResource.Nothing;
                        case ScheduledTaskStatus.Running:
                            TextColor = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.LimeGreen);
                            return LocalizationResource.Running;
                        case ScheduledTaskStatus.Completed:
                            TextColor = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.LimeGreen);
                            return LocalizationResource.Completed;
                        // Starting shows the same Running label as Running.
                        case ScheduledTaskStatus.Starting:
                            TextColor = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.LimeGreen);
                            return LocalizationResource.Running;
                        case ScheduledTaskStatus.WaitingToRun:
                            TextColor = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.LimeGreen);
                            return LocalizationResource.WaitingToRun;
                        // Any other status, including Unknown, shows Unknown in white.
                        default:
                            TextColor = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.White);
                            return LocalizationResource.Unknown;
                    }

                }
                // Reached only after a non-empty status has been stored through the setter.
                return _taskStatus;
            }
            set
            {
                this.RaiseAndSetIfChanged(ref _taskStatus, value);
            }
        }

        public Device Device
        {
            get
            {
                return _device;
            }
            set
            {
                this.RaiseAndSetIfChanged(ref _device, value);
            }
        }

        public int DeviceId
        {
            get
            {
                return _deviceId;
            }
            set
            {
                this.RaiseAndSetIfChanged(ref _deviceId, value);
            }
        }

        public int TaskId
        {
            get
            {
                return _taskId;
            }
            set
            {
                this.RaiseAndSetIfChanged(ref _taskId, value);
            }
        }

        public string Text
        {
            get
            {
                return _text;
            }
            set
            {
                this.RaiseAndSetIfChanged(ref _text, value);
            }
        }

        public float PercentCompleted
        {
            get
            {
                return _percentCompleted;
            }
            set
            {
                // Zero and negative values count as no progress: 0 shows the text and hides the
                // bar, and 0.25 does the reverse. The visibility is switched on every set, even
                // when the value is unchanged, and before the value's own change notification.
                if (value <= 0) 
                {
                    ProgressVisible = Visibility.Hidden;
                    TextVisible = Visibility.Visible;
                }
                else
                {
                    ProgressVisible = Visibility.Visible;
                    TextVisible = Visibility.Hidden;
                }

                this.RaiseAndSetIfChanged(ref _percentCompleted, value);
            }
        }


        public Visibility ProgressVisible
        {
            get
            {
                return _progressVisible;
            }
            set
            {
                this.RaiseAndSetIfChanged(ref _progressVisible, value);
            }
        }
        public Visibility TextVisible
        {
            get
            {
                return _textVisible;
            }
            set
            {
                this.RaiseAndSetIfChanged(ref _textVisible, value);
            }
        }

        public System.Windows.Media.SolidColorBrush TextColor
        {
            get
            {
                return _textColor;
            }
            set
            {
                this.RaiseAndSetIfChanged(ref _textColor, value);
            }
        }

        public ScheduledTaskStatus TaskResult
        {
            get
            {
                return _taskResult;
            }
            set
            {
                this.RaiseAndSetIfChanged(ref _taskResult, value);
            }
        }

        public UserScheduledDeviceTaskStatus UserResult
        {
            get
            {
                return _userResult;
            }
            set
            {
                this.RaiseAndSetIfChanged(ref _userResult, value);
            }
        }
        
        public TaskType TaskType
        {
            get
            {
                return _taskType;
            }
            set
            {
                this.RaiseAndSetIfChanged(ref _taskType, value);
            }
        }

        public DateTime LastUpdate
        {
            get
            {
                // The time is converted on each read through JlContext.Client.ToLocalTime. The
                // constructor stores DateTime.UtcNow, and UpdateResult stores the result's
                // Lastupdate as it is.
                return JlContext.Client.ToLocalTime(_lastUpdate);
            }
            set
            {
                this.RaiseAndSetIfChanged(ref _lastUpdate, value);
            }
        }
    }
}

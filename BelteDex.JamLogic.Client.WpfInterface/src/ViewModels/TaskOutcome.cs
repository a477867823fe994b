/*
 * Converts one task feedback into a ScheduledDeviceTaskResults row for the given device. It maps
 * the feedback status onto the scheduled-task status and the user status, and takes progress from
 * the first progress entry.
 */
using System;
using System.Linq;
using BelteDex.JamLogic.Model;
using BelteDex.JamLogic.Model.Constants;
using TaskStatus = BelteDex.JamLogic.Model.Constants.TaskStatus;

namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels
{
    /// <summary>
    /// A device task's state as its feedback tells it, in the terms of a scheduled device task
    /// result: waiting, running, then completed with the device's outcome (or canceled).
    /// </summary>
    public static class TaskOutcome
    {
        public static ScheduledDeviceTaskResults FromFeedback(TaskFeedback feedback, int deviceId)
        {
            // Only Done, Error and TimedOut carry a user outcome. For example, TimedOut gives
            // Completed with Timeout, and any status not listed gives Unknown for both.
            var (taskResult, userResult) = feedback.Status switch
            {
                TaskStatus.Queued or TaskStatus.Idle => (ScheduledTaskStatus.WaitingToRun, UserScheduledDeviceTaskStatus.Unknown),
                TaskStatus.Executing => (ScheduledTaskStatus.Running, UserScheduledDeviceTaskStatus.Unknown),
                TaskStatus.Done => (ScheduledTaskStatus.Completed, UserScheduledDeviceTaskStatus.Success),
                TaskStatus.Error => (ScheduledTaskStatus.Completed, UserScheduledDeviceTaskStatus.Error),
                TaskStatus.TimedOut => (ScheduledTaskStatus.Completed, UserScheduledDeviceTaskStatus.Timeout),
                TaskStatus.Canceled => (ScheduledTaskStatus.Canceled, UserScheduledDeviceTaskStatus.Unknown),
                _ => (ScheduledTaskStatus.Unknown, UserScheduledDeviceTaskStatus.Unknown)
            };
            // Only the first entry counts; when Details is null, Progress becomes 0 and Text null.
            var progress = feedback.Details?.Progress.FirstOrDefault();
            // Lastupdate is the time of this conversion in UTC, not a time carried by the
            // feedback.
            return new ScheduledDeviceTaskResults
            {
                DeviceId = deviceId,
                TaskType = feedback.TaskType,
                TaskResult = taskResult,
                UserResult = userResult,
                Lastupdate = DateTime.UtcNow,
                Progress = progress?.PercentComplete ?? 0,
                Text = progress?.Status
            };
        }
    }
}

/*
 * Declares what a workflow can invoke: tracing and logging, driving signs with blank, message,
 * script, audio or default content, fetching status, statistics and event logs, rebooting reset
 * boxes, e-mail alerts, travel time changes, web reports, message recommendations and device state
 * flags. Most device operations come in pairs that take the device id either as an int or as a
 * string.
 */
using BelteDex.JamLogic.Model;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.TaskParams;
using System;
using System.Collections.Generic;

namespace BelteDex.JamLogic.PythonWorkflows
{
    /// <summary>
    /// Contract that defines methods inside tasks that have access to some specific business entities.
    /// </summary>
    public interface IWorkflowActions
    {
        /// <summary>
        /// debug defaults to false, so callers may pass only a name and a value.
        /// </summary>
        void Trace(String name, Object value, Boolean debug = false);
        void WorkflowLog(String text, String level);
        void BlankSign(int deviceId, string information);
        void BlankSign(string deviceId, string information);
        void ActivateAudio(int deviceId, string audioFile, string information);
        void ActivateAudio(string deviceId, string audioFile, string information);
        void ActivateMessage(int deviceId, int messageId, string information);
        /// <summary>
        /// The string overload takes the message id as a string as well, unlike the int overload.
        /// </summary>
        void ActivateMessage(string deviceId, string messageId, string information);
        void ActivateScript(int deviceId, string script, string information, string name);
        void ActivateScript(string deviceId, string script, string information, string name);
        void ActivateDefaultMessage(int deviceId, string information);
        void ActivateDefaultMessage(string deviceId, string information);
        void GetStatus(int deviceId);
        void GetStatus(string deviceId);
        void GetTrafficStatistics(int deviceId);
        void GetTrafficStatistics(string deviceId);
        /// <summary>
        /// LaunchTask has only an int overload and takes a TaskParam.
        /// </summary>
        void LaunchTask(int deviceId, TaskParam taskParam);
        void RebootResetBox(int deviceId);
        void RebootResetBox(string deviceId);
        void SendEmailAlert(String recipient, String subject, String body, bool html);
        void SendValvibexEmailAlert(String mailingList, String subject, String body, bool html);
        /// <summary>
        /// time is a nullable float, so callers can pass null together with a state.
        /// </summary>
        void ChangeTravelTime(int deviceId, float? time, TravelTimeState state);
        void ChangeTravelTime(string deviceId, float? time, TravelTimeState state);
        void ChangeTravelTimeState(int deviceId, TravelTimeState state);
        void ChangeTravelTimeState(string deviceId, TravelTimeState state);
        void EventLogGetLogs(int deviceId);
        void EventLogGetLogs(string deviceId);
        void GenerateReportFromWeb(string title, string url);
        void SendMessageRecommendation(String mailingList, String jobName, int keySensorId, IList<int> vmsIds, IList<int> speeds, int keySensorSpeed, int timeout, bool changeOnTimeout);
        /// <summary>
        /// AddDeviceStatus and RemoveDeviceStatus pair up to set and clear one DeviceState on a
        /// device.
        /// </summary>
        void AddDeviceStatus(int deviceId, DeviceState state);
        void AddDeviceStatus(string deviceId, DeviceState state);
        void RemoveDeviceStatus(int deviceId, DeviceState state);
        void RemoveDeviceStatus(string deviceId, DeviceState state);
    }
}

/*
 * Declares lookups keyed by device id: the latest log row or rows of a log type, filtered by an
 * optional log id and a subtype value, plus device name, description, details and default message
 * script.
 */
using BelteDex.JamLogic.Model;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Containers;

namespace BelteDex.JamLogic.PythonWorkflows
{
    public interface IDeviceLogProvider
    {
        LogRow GetLastLogValue(int deviceId, DeviceLogType logType, int? logId, object subTypeValue);
        /// <summary>
        /// nbr sets how many recent rows come back, unlike GetLastLogValue's single row.
        /// </summary>
        LogRowCollection GetLastLogValues(int deviceId, DeviceLogType logType, int? logId, object subTypeValue, int nbr);
        string GetDeviceName(int deviceId);
        LaneDirection GetDeviceUpstreamDirection(int deviceId);
        string GetDeviceDescription(int deviceId);
        DeviceInfo GetDeviceInfo(int deviceId);
        ContainerBase GetContainer(int id);
        string GetDefaultMessageScript(int deviceId);
    }
}

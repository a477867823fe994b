using BelteDex.JamLogic.Model;
using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.PythonWorkflowsUI;

/// <summary>
/// One log of one device that a simulation downloads: device, log type, sub-type (an enum value,
/// or null for the whole log) and log id (a lane or counter index, or null), with its rows.
/// </summary>
public class DeviceLogKey
{
    public DeviceLogKey(int deviceId, DeviceLogType logType, object logSubType)
    {
        DeviceId = deviceId;
        LogType = logType;
        LogSubType = logSubType;
    }

    public int DeviceId { get; }

    public DeviceLogType LogType { get; }

    public object LogSubType { get; }

    public int? LogId { get; set; }

    /// <summary>
    /// The downloaded rows, oldest first.
    /// </summary>
    public List<LogRow> LogFile { get; } = new();
}

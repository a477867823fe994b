using BelteDex.JamLogic.Model;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Containers;

namespace BelteDex.JamLogic.PythonWorkflowsUI;

/// <summary>
/// A device of a simulation and the logs it offers. Unless given, the logs are those the model
/// lists for the device's type, with the split radar types (RadarSpeed, LaneOccupancy, ...) put
/// back under their family (Radar, DownstreamRadar, Lane) and sub-type, as scripts read them.
/// </summary>
public class SimulatedDeviceLogs
{
    private LogSpecs[] _logs;

    public Device Device { get; set; }

    public LogSpecs[] Logs
    {
        get => _logs ??= GetDeviceLogs(Device);
        set => _logs = value;
    }

    private static LogSpecs[] GetDeviceLogs(Device device)
    {
        var logTypes = device == null ? null : DeviceLogTypes.GetDeviceTypes(device);
        if (logTypes == null)
        {
            return Array.Empty<LogSpecs>();
        }

        return logTypes.SelectMany(t => t.Value.Where(u => u != null).Select(u => new LogSpecs
        {
            LogType = GetFamily(t.Key),
            SubLogType = u.SubType,
            Name = u.SubType == null ? t.Key.ToString() : $"{GetFamily(t.Key)} {u.SubType}",
            IsCounter = u.IsCounter,
        })).ToArray();
    }

    private static DeviceLogType GetFamily(DeviceLogType logType)
    {
        var name = logType.ToString();
        if (name.StartsWith(nameof(DeviceLogType.DownstreamRadar))) return DeviceLogType.DownstreamRadar;
        if (name.StartsWith(nameof(DeviceLogType.Radar))) return DeviceLogType.Radar;
        if (name.StartsWith(nameof(DeviceLogType.Lane))) return DeviceLogType.Lane;
        return logType;
    }

    public override string ToString() => Device?.Name;
}

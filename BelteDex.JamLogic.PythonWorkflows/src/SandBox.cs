/*
 * SandBox is the surface a workflow script calls. It turns device references into integer ids,
 * then hands each call to one of three collaborators: the log extrapolation object for device
 * data, logs and script variables, the action sinks for commands, and the AqwAlgorithm for folders
 * and workzones. A reference given as a string can be a plain number or a sandbox variable name
 * with an optional index; GetDeviceId looks these up in the shared variables dictionary. Two
 * geographic helpers combine logged traffic direction and position to measure the distance to
 * devices around a workzone, and to test whether a VMS lies between other signs. The clock values
 * and the debug flag are fixed when the instance is built.
 */
namespace BelteDex.JamLogic.PythonWorkflows;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using BelteDex.Geomatics;
using BelteDex.JamLogic.Model;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Containers;
using BelteDex.JamLogic.Model.Utilities;
using BelteDex.JamLogic.Model.Utilities.Methods;

public class SandBox : IWorkflowActions
{
    /// <summary>
    /// Matches an identifier that starts with a letter or underscore, optionally followed by a
    /// bracketed number. For "signs[2]" the name group is "signs" and the index group is "2". The
    /// pattern is not anchored, so the first identifier found anywhere in the string is used.
    /// </summary>
    private static readonly Regex VariableParser = new("(?<name>[_a-z][_a-z0-9]*)(\\[(?<index>\\d+)\\])?", RegexOptions.Compiled | RegexOptions.IgnoreCase);
    private readonly LogExtrapolationExpressionBase _logExtrapolation;
    /// <summary>
    /// Maps sandbox variable names to their device id lists. A name that is not present makes the
    /// dictionary indexer throw KeyNotFoundException in GetDeviceId and Count.
    /// </summary>
    private readonly IDictionary<string, WorkflowVariableBridge>? _variables;
    private readonly IWorkflowActions _actions;
    /// <summary>
    /// Kept apart from _actions and exposed only through WaitFor, so scripts can choose between the
    /// two action sinks.
    /// </summary>
    private readonly IWorkflowActions _waitFor;
    private readonly AqwAlgorithm _aqwAlgorithm;
    private const string NameGroup = "name";
    private const string IndexGroup = "index";

    /// <summary>
    /// Now, UtcNow and debug are stored once here and have private setters, so every call on this
    /// instance sees the same clock values and trace mode.
    /// </summary>
    public SandBox(LogExtrapolationExpressionBase sandBoxedLogExtrapolation, IWorkflowActions actions, IWorkflowActions waitableActions, IDictionary<string, WorkflowVariableBridge> variables, AqwAlgorithm aqwAlgorithm, DateTime now, DateTime utcNow, bool debug)
    {
        this._logExtrapolation = sandBoxedLogExtrapolation;
        this._actions = actions;
        this._variables = variables;
        this._waitFor = waitableActions;
        this._aqwAlgorithm = aqwAlgorithm;
        this.Now = now;
        this.UtcNow = utcNow;
        this.Debug = debug;
    }

    public IWorkflowActions WaitFor => this._waitFor;

    /// <summary>
    /// Resolves a device reference to an id. A numeric string is returned directly, so "42" gives
    /// 42, and a signed value such as "-5" parses as well. Any other string is matched against
    /// VariableParser and looked up in _variables. For "vms[1]" the result is the second entry of
    /// that variable's ValueInSandBox, and for "vms" the result is the first entry.
    /// </summary>
    public int GetDeviceId(string variableName)
    {
        if (int.TryParse(variableName, out var id))
            return id;

        var match = SandBox.VariableParser.Match(variableName);
        var variableContent = this._variables![match.Groups[SandBox.NameGroup].Value];

        // The index group has a length only when brackets were present, so the index defaults to
        // 0. A value outside the list makes ElementAt throw, and a digit run too large for int
        // makes int.Parse throw OverflowException.
        var index = match.Groups[SandBox.IndexGroup].Length > 0 ? int.Parse(match.Groups[SandBox.IndexGroup].Value) : 0;
        return variableContent.ValueInSandBox.ElementAt(index);
    }

    /// <summary>
    /// Uses the string as a dictionary key as given, with no regex parsing, so only a bare variable
    /// name such as "vms" is found here.
    /// </summary>
    public int Count(string variableName) => this._variables![variableName].ValueInSandBox.Count();
    /// <summary>
    /// Each string overload below resolves its argument through GetDeviceId and then calls the same
    /// member that the int overload calls.
    /// </summary>
    public ContainerBase? GetDevice(int deviceId) => this._logExtrapolation.GetContainer(deviceId);
    public ContainerBase? GetDevice(string deviceId) => this._logExtrapolation.GetContainer(this.GetDeviceId(deviceId));
    public string GetDeviceName(int deviceId) => this._logExtrapolation.GetDeviceName(deviceId);
    public string GetDeviceName(string deviceId) => this._logExtrapolation.GetDeviceName(this.GetDeviceId(deviceId));
    public LaneDirection GetDeviceUpstreamDirection(int deviceId) => this._logExtrapolation.GetDeviceUpstreamDirection(deviceId);
    public LaneDirection GetDeviceUpstreamDirection(string deviceId) => this._logExtrapolation.GetDeviceUpstreamDirection(this.GetDeviceId(deviceId));
    public DeviceInfo GetDeviceInfo(int deviceId) => this._logExtrapolation.GetDeviceInfo(deviceId);
    public DeviceInfo GetDeviceInfo(string deviceId) => this._logExtrapolation.GetDeviceInfo(this.GetDeviceId(deviceId));
    public string GetDeviceDescription(int deviceId) => this._logExtrapolation.GetDeviceDescription(deviceId);
    public string GetDeviceDescription(string deviceId) => this._logExtrapolation.GetDeviceDescription(this.GetDeviceId(deviceId));
    public string GetDefaultMessageScript(int deviceId) => this._logExtrapolation.GetDefaultMessageScript(deviceId);
    public string GetDefaultMessageScript(string deviceId) => this._logExtrapolation.GetDefaultMessageScript(this.GetDeviceId(deviceId));
    /// <summary>
    /// Passes this sandbox to the extrapolation, so the simulation can call back into these same
    /// lookups and actions.
    /// </summary>
    public TravelTimeState SimulateCongestionLevel(int deviceId, TravelTimeState? initState = null) => this._logExtrapolation.SimulateCongestionLevel(deviceId, this, initState);
    public TravelTimeState SimulateCongestionLevel(string deviceId, TravelTimeState? initState = null) => this._logExtrapolation.SimulateCongestionLevel(this.GetDeviceId(deviceId), this, initState);
    /// <summary>
    /// These read and write the extrapolation's own variable store. That store is separate from
    /// _variables, which only drives device id resolution.
    /// </summary>
    public object? GetVariable(string name) => this._logExtrapolation.GetVariable(name);
    public void SetVariable(string name, object value) => this._logExtrapolation.SetVariable(name, value);
    public void DeleteVariable(string name) => this._logExtrapolation.DeleteVariable(name);
    /// <summary>
    /// Overloads without nbr index a single row. The overloads that take nbr index a list of rows
    /// for the same device and log type.
    /// </summary>
    public LogExtrapolationRow? Log(string deviceId, RadarLogType radarLogType) => this._logExtrapolation.Log[this.GetDeviceId(deviceId), radarLogType];
    public LogExtrapolationRow? Log(string deviceId, SpeedLogType speedLogType) => this._logExtrapolation.Log[this.GetDeviceId(deviceId), speedLogType];
    public LogExtrapolationRow? Log(string deviceId, VoltageLogType voltageLogType) => this._logExtrapolation.Log[this.GetDeviceId(deviceId), voltageLogType];
    public LogExtrapolationRow? Log(string deviceId, DirectionLogType directionLogType) => this._logExtrapolation.Log[this.GetDeviceId(deviceId), directionLogType];

    public System.Collections.Generic.IList<LogExtrapolationRow>? Log(string deviceId, int nbr, SpeedLogType speedLogType)
        => this._logExtrapolation.Log[this.GetDeviceId(deviceId), nbr, speedLogType];

    public System.Collections.Generic.IList<LogExtrapolationRow>? Log(string deviceId, int nbr, DirectionLogType directionLogType)
        => this._logExtrapolation.Log[this.GetDeviceId(deviceId), nbr, directionLogType];

    public System.Collections.Generic.IList<LogExtrapolationRow>? Log(string deviceId, int nbr, RadarLogType radarLogType)
        => this._logExtrapolation.Log[this.GetDeviceId(deviceId), nbr, radarLogType];

    public LogExtrapolationRow? Log(string deviceId, DownstreamRadarLogType radarLogType) => this._logExtrapolation.Log[this.GetDeviceId(deviceId), radarLogType];

    public System.Collections.Generic.IList<LogExtrapolationRow>? Log(string deviceId, int nbr, DownstreamRadarLogType radarLogType)
        => this._logExtrapolation.Log[this.GetDeviceId(deviceId), nbr, radarLogType];

    public LogExtrapolationRow? Log(string deviceId, TemperatureLogType radarLogType) => this._logExtrapolation.Log[this.GetDeviceId(deviceId), radarLogType];

    public System.Collections.Generic.IList<LogExtrapolationRow>? Log(string deviceId, int nbr, TemperatureLogType radarLogType)
        => this._logExtrapolation.Log[this.GetDeviceId(deviceId), nbr, radarLogType];

    public LogExtrapolationRow? Log(string deviceId, PercentageLogType radarLogType) => this._logExtrapolation.Log[this.GetDeviceId(deviceId), radarLogType];

    public System.Collections.Generic.IList<LogExtrapolationRow>? Log(string deviceId, int nbr, PercentageLogType radarLogType)
        => this._logExtrapolation.Log[this.GetDeviceId(deviceId), nbr, radarLogType];

    public LogExtrapolationRow? Log(string deviceId, RadarLogType radarLogType, int laneId)
        => this._logExtrapolation.Log[this.GetDeviceId(deviceId), radarLogType, laneId];

    /// <summary>
    /// This overload lowers laneId by one before indexing, so lane 1 becomes 0. The single-row lane
    /// overload above passes laneId unchanged.
    /// </summary>
    public System.Collections.Generic.IList<LogExtrapolationRow>? Log(string deviceId, int nbr, RadarLogType radarLogType, int laneId)
        => this._logExtrapolation.Log[this.GetDeviceId(deviceId), nbr, radarLogType, laneId - 1];

    public LogExtrapolationRow? Log(string deviceId, DeviceLogType logType) => this._logExtrapolation.Log[this.GetDeviceId(deviceId), logType];
    public System.Collections.Generic.IList<LogExtrapolationRow>? Log(string deviceId, int nbr, DeviceLogType logType) => this._logExtrapolation.Log[this.GetDeviceId(deviceId), nbr, logType];
    public LogExtrapolationRow? Log(string deviceId, DeviceLogType logType, object subTypeValue) => this._logExtrapolation.Log[this.GetDeviceId(deviceId), logType, subTypeValue];
    /// <summary>
    /// logId is nullable, so a null stays null after the subtraction, while 3 becomes 2.
    /// </summary>
    public virtual LogExtrapolationRow? Log(string deviceId, DeviceLogType logType, int? logId, object subTypeValue) => this._logExtrapolation.Log[this.GetDeviceId(deviceId), logType, logId - 1, subTypeValue];

    public virtual System.Collections.Generic.IList<LogExtrapolationRow>? Log(string deviceId, int nbr, DeviceLogType logType, object subTypeValue)
        => this._logExtrapolation.Log[this.GetDeviceId(deviceId), nbr, logType, subTypeValue];

    public virtual System.Collections.Generic.IList<LogExtrapolationRow>? Log(string deviceId, int nbr, DeviceLogType logType, int? logId, object subTypeValue)
        => this._logExtrapolation.Log[this.GetDeviceId(deviceId), nbr, logType, logId - 1, subTypeValue];

    public System.Collections.Generic.IList<LogExtrapolationRow>? GetFilteredSpeed(string deviceId, int minCarCount, int minOccupancy, int nbr, int ageMax, bool upstream) => this._logExtrapolation.GetFilteredSpeed(this.GetDeviceId(deviceId), minCarCount, minOccupancy, nbr, ageMax, upstream);
    /// <summary>
    /// Resolves the device id and hands every grouping argument to the extrapolation unchanged.
    /// </summary>
    public System.Collections.Generic.IList<int> GetWorstConsecutiveValueFromGroups(string deviceId, DeviceLogType logType, object subType, int nbLogsSimilar, int nbLogsToCheck, System.Collections.Generic.List<System.Collections.Generic.List<object?>> valuesToGroup)
        => this._logExtrapolation.GetWorstConsecutiveValueFromGroups(this.GetDeviceId(deviceId), logType, subType, nbLogsSimilar, nbLogsToCheck, valuesToGroup);

    #region IWorkflowActions Members

    /// <summary>
    /// The debug argument is ignored. The trace mode is always the Debug value captured in the
    /// constructor.
    /// </summary>
    public void Trace(string name, object? value = null, bool debug = false) => this._actions.Trace(name, value, this.Debug);

    public void WorkflowLog(string text, string level = "Information") => this._actions.WorkflowLog(text, level);

    public void BlankSign(int deviceId, string information = "") => this._actions.BlankSign(deviceId, information);
    public void BlankSign(string deviceId, string information = "") => this._actions.BlankSign(this.GetDeviceId(deviceId), information);

    public void ActivateAudio(int deviceId, string audioFile, string information = "") => this._actions.ActivateAudio(deviceId, audioFile, information);
    public void ActivateAudio(string deviceId, string audioFile, string information = "") => this._actions.ActivateAudio(this.GetDeviceId(deviceId), audioFile, information);

    public void ActivateMessage(int deviceId, int messageId, string information = "") => this._actions.ActivateMessage(deviceId, messageId, information);
    /// <summary>
    /// Resolves messageId through GetDeviceId as well, so a message can be named by a numeric
    /// string or by a sandbox variable.
    /// </summary>
    public void ActivateMessage(string deviceId, string messageId, string information = "") => this._actions.ActivateMessage(this.GetDeviceId(deviceId), this.GetDeviceId(messageId), information);

    public void ActivateScript(int deviceId, string script, string information = "", string name = "") => this._actions.ActivateScript(deviceId, script, information, name);
    public void ActivateScript(string deviceId, string script, string information = "", string name = "") => this._actions.ActivateScript(this.GetDeviceId(deviceId), script, information, name);

    public void ActivateDefaultMessage(int deviceId, string information = "") => this._actions.ActivateDefaultMessage(deviceId, information);
    public void ActivateDefaultMessage(string deviceId, string information = "") => this._actions.ActivateDefaultMessage(this.GetDeviceId(deviceId), information);

    public void GetStatus(int deviceId) => this._actions.GetStatus(deviceId);
    public void GetStatus(string deviceId) => this._actions.GetStatus(this.GetDeviceId(deviceId));

    public void GetTrafficStatistics(int deviceId) => this._actions.GetTrafficStatistics(deviceId);
    public void GetTrafficStatistics(string deviceId) => this._actions.GetTrafficStatistics(this.GetDeviceId(deviceId));

    /// <summary>
    /// Only an int overload exists here, so a task cannot be launched with a variable name.
    /// </summary>
    public void LaunchTask(int deviceId, BelteDex.JamLogic.Model.TaskParams.TaskParam taskParam) => this._actions.LaunchTask(deviceId, taskParam);

    public void RebootResetBox(int deviceId) => this._actions.RebootResetBox(deviceId);
    public void RebootResetBox(string deviceId) => this._actions.RebootResetBox(this.GetDeviceId(deviceId));

    public void SendEmailAlert(string mailingList, string subject, string body, bool html = false) => this._actions.SendEmailAlert(mailingList, subject, body, html);

    public void SendValvibexEmailAlert(string mailingList, string subject, string body, bool html)
        => this._actions.SendValvibexEmailAlert(mailingList, subject, body, html);

    public void ChangeTravelTime(int deviceId, float? time, TravelTimeState state) => this._actions.ChangeTravelTime(deviceId, time, state);
    public void ChangeTravelTime(string deviceId, float? time, TravelTimeState state) => this._actions.ChangeTravelTime(this.GetDeviceId(deviceId), time, state);

    public void ChangeTravelTimeState(int deviceId, TravelTimeState state) => this._actions.ChangeTravelTimeState(deviceId, state);
    public void ChangeTravelTimeState(string deviceId, TravelTimeState state) => this._actions.ChangeTravelTimeState(this.GetDeviceId(deviceId), state);
    /// <summary>
    /// The folder reference goes through GetDeviceId, so it can also be a variable name or a
    /// numeric string.
    /// </summary>
    public string[] GetDevicesInFolder(string folderId) => this._aqwAlgorithm.GetDevicesInFolder(this.GetDeviceId(folderId));

    /// <summary>
    /// Turns the ids into strings and delegates to the string overload. There each numeric string
    /// parses straight back to the same id.
    /// </summary>
    public System.Collections.Generic.List<System.Collections.Generic.List<GrapeData>>? GetWorkzones(int[] deviceIds, double groupDistance, double grapeDistance, bool applyLandmarks, bool forceMilePost = false, int? firstVmsId = null) =>
        this.GetWorkzones(deviceIds.Select(t => t.ToString()).ToArray(), groupDistance, grapeDistance, applyLandmarks, forceMilePost, firstVmsId);

    /// <summary>
    /// Each reference is resolved and passed on as a numeric string. The asynchronous workzone
    /// computation is awaited synchronously with GetAwaiter().GetResult(), which blocks the calling
    /// thread until it finishes. The two trailing true arguments are passed as fixed values.
    /// </summary>
    public System.Collections.Generic.List<System.Collections.Generic.List<GrapeData>>? GetWorkzones(string[] deviceIds, double groupDistance, double grapeDistance, bool applyLandmarks, bool forceMilePost = false, int? firstVmsId = null) =>
        this._aqwAlgorithm.GetWorkzones(deviceIds.Select(t => this.GetDeviceId(t).ToString()).ToArray(), groupDistance, grapeDistance, applyLandmarks, forceMilePost, firstVmsId, true, true).GetAwaiter().GetResult();

    public void EventLogGetLogs(int deviceId) => this._actions.EventLogGetLogs(deviceId);

    public void EventLogGetLogs(string deviceId) => this._actions.EventLogGetLogs(this.GetDeviceId(deviceId));

    public void GenerateReportFromWeb(string title, string url) => this._actions.GenerateReportFromWeb(title, url);

    public void SendMessageRecommendation(string mailingList, string jobName, int keySensorId, System.Collections.Generic.IList<int> vmsIds, System.Collections.Generic.IList<int> speeds, int keySensorSpeed,
        int timeout, bool changeOnTimeout)
        => this._actions.SendMessageRecommendation(mailingList, jobName, keySensorId, vmsIds, speeds, keySensorSpeed, timeout, changeOnTimeout);

    /// <summary>
    /// Returns null when the device is not a Device with routes, has no workzone routes, has no set
    /// traffic direction, or has no logged position. Otherwise the outer tuple holds the pair
    /// (nearest behind, nearest ahead) and closestSign. The pair is null when no related device had
    /// a position, and each distance is 0 when nothing qualifies on that side.
    /// </summary>
    public Tuple<Tuple<int, int>?, int?>? IsInWorkzoneAndDeviceNear(string deviceId, ContainerType type, bool closestSignOnly = false, SasTypes sasType = SasTypes.All)
    {
        this.Trace("Checking workzone presence for " + deviceId);
        var device = this.GetDevice(deviceId) as Device;

        if (device?.Routes == null)
            return null;

        // The key of each route entry is the route device id, and Item2 of the value is its
        // container type. Only workzone routes are kept.
        var workzones = device.Routes.Where(t => t.Value.Item2 == ContainerType.Workzone).ToList();

        if (!workzones.Any())
            return null;

        // The queried device's traffic direction sets the sign convention for every distance
        // computed below.
        var logDirection = this.Log(device.Id.ToString(), DeviceLogType.TrafficDirection);

        if (logDirection?.Value == null || (DeviceDirection)logDirection.Value == DeviceDirection.Unset)
        {
            this.Trace("No VMS direction set");
            return null;
        }

        this.Trace("Workzones: " + string.Join(",", workzones.Select(t => t.Key.ToString()).ToList()));

        var devices = new System.Collections.Generic.List<Device>();
        int? closestSign = null;
        foreach (var pair in workzones)
        {
            if (this.GetDevice(pair.Key) is RouteDevice route && route.RelRouteDevices != null)
            {
                // Keeps the largest SlowOut seen across all workzones. For example, SlowOut values
                // of 300 and 500 leave closestSign at 500.
                if (route is WorkzoneDevice workzone
                    && workzone.SlowOut != null
                    && (closestSign == null || closestSign < workzone.SlowOut))
                {
                    closestSign = workzone.SlowOut;
                }

                foreach (var relRouteDevice in route.RelRouteDevices)
                {
                    // Skips related ids that do not resolve to a Device, and skips the queried
                    // device itself.
                    if (this.GetDevice(relRouteDevice.DeviceId) is not Device relDevice || relDevice.Id == device.Id)
                        continue;

                    // A related device is kept when its type is in the requested flags. In
                    // closestSignOnly mode a VmsDevice is also kept, so it can later be compared
                    // against the matching devices.
                    if (!type.HasFlag(relDevice.Type) && (!closestSignOnly || relDevice is not VmsDevice))
                        continue;

                    // A SAS tag device passes only when its SasProperties.Type equals sasType.
                    // This is an equality test, not a flag test.
                    if (relDevice is SasTagDevice asTag && asTag.SasProperties.Type != sasType)
                        continue;

                    var logStatus = this.Log(relDevice.Id.ToString(), DeviceLogType.Status);

                    // Devices with no status log, or whose status carries CommunicationTimeout or
                    // Blank, are left out of the distance check.
                    if (logStatus?.Value is null
                        || ((DeviceState)logStatus.Value).HasFlag(DeviceState.CommunicationTimeout)
                        || ((DeviceState)logStatus.Value).HasFlag(DeviceState.Blank))
                        continue;

                    // In closestSignOnly mode a VMS counts only if it logs the same traffic
                    // direction as the queried device.
                    if (closestSignOnly && relDevice is VmsDevice)
                    {
                        var logDirRelated = this.Log(relDevice.Id.ToString(), DeviceLogType.TrafficDirection);

                        if (logDirRelated == null || logDirRelated.Value == null || (DeviceDirection)logDirRelated.Value != (DeviceDirection)logDirection.Value)
                            continue;
                    }

                    // The same device can be related to several workzones, so it is added only
                    // once.
                    if (!devices.Contains(relDevice))
                        devices.Add(relDevice);
                }
            }
        }

        this.Trace("Checked devices: " + string.Join(",", devices.Select(t => t.Id.ToString()).ToList()));

        // Position rows are read as [0] and [1]. This is the same pair that
        // IsVmsGeographicallyBetween reads as latitude and longitude.
        var logLocation = this.Log(deviceId, DeviceLogType.Position);

        if (logLocation?.Value == null)
            return null;

        var distances = new System.Collections.Generic.List<Tuple<int, ContainerType>>();
        foreach (var dv in devices)
        {
            var logPosition = this.Log(dv.Id.ToString(), DeviceLogType.Position);

            if (logPosition?.Value == null)
                continue;

            // The DistanceTo result is multiplied by 1000 and truncated to int. The sign then
            // records the side, negative meaning behind and positive meaning ahead, based on the
            // bearing and the queried device's direction.
            var distanceToVms = (int)(BelteDex.Geomatics.Utils.DistanceTo(Convert.ToDouble(logLocation[0]), Convert.ToDouble(logLocation[1]), Convert.ToDouble(logPosition[0]), Convert.ToDouble(logPosition[1])) * 1000);
            var bearingToVms = BelteDex.Geomatics.Utils.BearingTo(Convert.ToDouble(logLocation[0]), Convert.ToDouble(logLocation[1]), Convert.ToDouble(logPosition[0]), Convert.ToDouble(logPosition[1]));

            // For EB, a device at bearing 90 is made negative and one at 270 stays positive. For
            // NB, a bearing below 90 or above 270 is made negative. Bearings exactly on a
            // boundary, such as 180 for EB and WB, keep a positive sign. Any direction value not
            // listed leaves the sign unchanged.
            switch ((DeviceDirection)logDirection.Value)
            {
                case DeviceDirection.WB:
                    if (bearingToVms > 180)
                        distanceToVms *= -1;
                    break;
                case DeviceDirection.EB:
                    if (bearingToVms < 180)
                        distanceToVms *= -1;
                    break;
                case DeviceDirection.SB:
                    if (bearingToVms is > 90 and < 270)
                        distanceToVms *= -1;
                    break;
                case DeviceDirection.NB:
                    if (bearingToVms is < 90 or > 270)
                        distanceToVms *= -1;
                    break;
            }

            distances.Add(new Tuple<int, ContainerType>(distanceToVms, dv.Type));
        }

        // No related device had a position, so only closestSign is reported and the distance pair
        // is null.
        if (!distances.Any())
            return new Tuple<Tuple<int, int>?, int?>(null, closestSign);

        this.Trace("Distances: " + string.Join(",", distances.Where(t => type.HasFlag(t.Item2)).Select(t => t.Item1.ToString()).ToList()));

        if (closestSignOnly)
            this.Trace("DistancesSigns: " + string.Join(",", distances.Where(t => t.Item2 == ContainerType.Vms).Select(t => t.Item1.ToString()).ToList()));

        // Only devices whose type is in the flags count here. A distance of exactly 0 is counted
        // on neither side. For distances -120, -40 and 300 the result is minBehind 40 and minFront
        // 300.
        var behind = distances.Where(t => type.HasFlag(t.Item2) && t.Item1 < 0).Select(t => Math.Abs(t.Item1)).ToList();
        var minBehind = behind.Any() ? behind.Min() : 0;
        var front = distances.Where(t => type.HasFlag(t.Item2) && t.Item1 > 0).Select(t => t.Item1).ToList();
        var minFront = front.Any() ? front.Min() : 0;

        // A VMS counts here only when its Type is exactly ContainerType.Vms. If a VMS behind is
        // nearer than the nearest matching device behind, minBehind becomes 0, and the same
        // applies ahead. For example, a VMS at -30 and a matching device at -40 give minBehind 0.
        // When a side is already 0 nothing can be smaller, so it stays 0.
        if (closestSignOnly)
        {
            // Check if there's a closer VMS
            var closerBehindVms = distances.Where(t => t.Item2 == ContainerType.Vms && t.Item1 < 0).Select(t => Math.Abs(t.Item1)).ToList();
            if (closerBehindVms.Any() && closerBehindVms.Min() < minBehind)
            {
                this.Trace("Behind ignored due to closer VMS", null);
                minBehind = 0;
            }

            var closerAheadVms = distances.Where(t => t.Item2 == ContainerType.Vms && t.Item1 > 0).Select(t => t.Item1).ToList();
            if (closerAheadVms.Any() && closerAheadVms.Min() < minFront)
            {
                this.Trace("Front ignored due to closer VMS", null);
                minFront = 0;
            }
        }

        this.Trace($"MinBehind: {minBehind}, MinFront: {minFront}", null);

        return new Tuple<Tuple<int, int>?, int?>(new Tuple<int, int>(minBehind, minFront), closestSign);
    }

    /// <summary>
    /// Collects the position of vmsId, plus the positions of the listed ids that log the same
    /// traffic direction. It orders them along that direction and returns true only when vmsId's
    /// position is strictly inside the ordering. It returns false when vmsId has no direction or
    /// position, or when no listed device qualifies.
    /// </summary>
    public bool IsVmsGeographicallyBetween(System.Collections.Generic.List<object?> workerPresentVmsIds, string vmsId)
    {
        var vmsDirection = this.Log(vmsId, DeviceLogType.TrafficDirection);

        if (vmsDirection == null || vmsDirection.Value == null)
            return false;

        var logLocation = this.Log(vmsId, DeviceLogType.Position);

        if (logLocation == null || logLocation.Value == null)
            return false;

        var gpsPosition = new GpsPosition()
        {
            Latitude = Convert.ToDouble(logLocation[0]),
            Longitude = Convert.ToDouble(logLocation[1])
        };

        var logPositions = new System.Collections.Generic.List<GpsPosition>
        {
            gpsPosition
        };

        // The list holds objects, and each one is turned into a string reference that is resolved
        // by Log through GetDeviceId.
        foreach (var id in workerPresentVmsIds.Select(t => t.ToString()))
        {
            var logDir = this.Log(id, DeviceLogType.TrafficDirection);

            if (logDir != null && logDir.Value != null && (DeviceDirection)logDir.Value == (DeviceDirection)vmsDirection.Value)
            {
                var logLocRelated = this.Log(id, DeviceLogType.Position);

                if (logLocRelated != null && logLocRelated.Value != null)
                {
                    logPositions.Add(new GpsPosition()
                    {
                        Latitude = Convert.ToDouble(logLocRelated[0]),
                        Longitude = Convert.ToDouble(logLocRelated[1])
                    });
                }
            }
        }

        if (logPositions.Count == 1)
            return false; // only one device with the worksite

        // For SB with latitudes 45.1 for vmsId, 45.0 and 45.2 for the others, the order is 45.0,
        // 45.1, 45.2. The index is therefore 1, and the method returns true.
        var positions = this.ReorderDevices((DeviceDirection)vmsDirection.Value, logPositions);

        var index = positions?.IndexOf(gpsPosition) ?? -1;
        // theoretically shouldn't happen but just in case
        if (index == -1)
            return false;

        // A position at either end means vmsId lies outside the others, not between them.
        if (index == 0 || index == positions.Count - 1)
            return false;

        return true;
    }

    /// <summary>
    /// SB sorts by ascending latitude and NB by descending latitude. WB sorts by ascending
    /// longitude and EB by descending longitude. Any other direction leaves results null, which the
    /// caller turns into index -1 and a false result.
    /// </summary>
    private System.Collections.Generic.List<GpsPosition> ReorderDevices(DeviceDirection direction, System.Collections.Generic.List<GpsPosition> devices)
    {
        System.Collections.Generic.List<GpsPosition>? results = null;
        switch (direction)
        {
            case DeviceDirection.SB:
                results = devices.OrderBy(t => t.Latitude).ToList();
                break;
            case DeviceDirection.NB:
                results = devices.OrderByDescending(t => t.Latitude).ToList();
                break;
            case DeviceDirection.WB:
                results = devices.OrderBy(t => t.Longitude).ToList();
                break;
            case DeviceDirection.EB:
                results = devices.OrderByDescending(t => t.Longitude).ToList();
                break;
        }

        return results;
    }

    /// <summary>
    /// These add or remove a status flag on a device through the action sink, with the usual int
    /// and string overloads.
    /// </summary>
    public void AddDeviceStatus(int deviceId, DeviceState state) => this._actions.AddDeviceStatus(deviceId, state);
    public void AddDeviceStatus(string deviceId, DeviceState state) => this._actions.AddDeviceStatus(this.GetDeviceId(deviceId), state);

    public void RemoveDeviceStatus(int deviceId, DeviceState state) => this._actions.RemoveDeviceStatus(deviceId, state);
    public void RemoveDeviceStatus(string deviceId, DeviceState state) => this._actions.RemoveDeviceStatus(this.GetDeviceId(deviceId), state);

    #endregion

    /// <summary>
    /// Set only in the constructor, so scripts read the clock captured when the sandbox was built
    /// rather than live time.
    /// </summary>
    public DateTime Now { get; private set; }
    public DateTime UtcNow { get; private set; }
    public bool Debug { get; private set; }
}

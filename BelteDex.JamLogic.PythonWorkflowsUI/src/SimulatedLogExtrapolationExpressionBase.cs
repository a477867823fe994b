/*
 * Supplies device data and travel-time state to workflow expressions during a simulation, with
 * every device and message lookup done by blocking on the configuration bridge's async calls.
 * Variable writes go both to the simulation results and to the base class. SimulateCongestionLevel
 * takes a device's thresholds, falling back to RadarDevice defaults, and reads recent speed and
 * vehicle-count history from the SandBox. It then decides between Ok, Slow and Stopped with
 * hysteresis: a change of state needs a full window of recent qualifying samples. GetDeviceInfo
 * flattens a device into a DeviceInfo and fills extra fields for VMS, radar, RTMS and route
 * devices.
 */
using System.Globalization;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Containers;
using BelteDex.JamLogic.Model.Templates;
using BelteDex.JamLogic.PythonWorkflows;
using BelteDex.Utilities;

namespace BelteDex.JamLogic.PythonWorkflowsUI;

public class SimulatedLogExtrapolationExpressionBase : LogExtrapolationExpressionBase
{
    /// <summary>
    /// Receives every variable written through SetVariable, so the simulation can report it.
    /// </summary>
    private readonly SimulationResults _simulationResults;

    private readonly IWorkflowConfigurationBridge _configurationBridge;

    public SimulatedLogExtrapolationExpressionBase(IWorkflowConfigurationBridge configurationBridge, SimulationResults simulationResults, IDictionary<string, object> variablesContainer)
    {
        _configurationBridge = configurationBridge;
        _simulationResults = simulationResults;
        VariablesContainer = variablesContainer;
    }

    /// <summary>
    /// Records the value in the simulation results first, then hands it to the base implementation,
    /// so both hold the same write.
    /// </summary>
    public override void SetVariable(string name, object value)
    {
        _simulationResults.SetField(name, value);
        base.SetVariable(name, value);
    }

    /// <summary>
    /// Blocks the calling thread until the bridge's lookup completes.
    /// </summary>
    public override string GetDeviceName(int deviceId)
    {
        return _configurationBridge.GetDevice(deviceId).GetAwaiter().GetResult().Name;
    }

    /// <summary>
    /// Returns default(TravelTimeState) for containers that are not CommDevice speed devices.
    /// Otherwise it returns either a new state or the starting state, when the history is too short
    /// or does not qualify.
    /// </summary>
    public override TravelTimeState SimulateCongestionLevel(int deviceId, SandBox sb, TravelTimeState? initState = null)
    {
        if (GetContainer(deviceId) is not CommDevice commDevice)
        {
            return default;
        }

        if (commDevice is not ISpeedDevice device)
        {
            return default;
        }

        // A missing template is replaced on the device object itself, so IsQuickStep can be read.
        // In quick-step mode the speed samples alone decide, and every vehicle-count condition
        // below is skipped.
        if (commDevice.Template == null)
        {
            commDevice.Template = new RadarDataLoggerTemplate();
        }

        bool isQuickStep = commDevice.Template.IsQuickStep;

        // Thresholds are rounded away from zero, so 47.5 km/h becomes 48, and unset values fall
        // back to the RadarDevice defaults.
        int freeFlowSpeed = (int)Math.Round((decimal)(device.NormalSpeed.Kmh ?? RadarDevice.DefaultNormalSpeedKph), MidpointRounding.AwayFromZero);
        int slowSpeed = (int)Math.Round((decimal)(device.SlowSpeed.Kmh ?? RadarDevice.DefaultSlowSpeedKph), MidpointRounding.AwayFromZero);
        int stoppedSpeed = (int)Math.Round((decimal)(device.StoppedSpeed.Kmh ?? RadarDevice.DefaultStoppedSpeedKph), MidpointRounding.AwayFromZero);
        int freeFlowCount = device.NormalVehicleCount ?? RadarDevice.DefaultNormalVehicleCount;
        int slowCount = device.SlowVehicleCount ?? RadarDevice.DefaultSlowVehicleCount;
        int stoppedCount = device.StoppedVehicleCount ?? RadarDevice.DefaultStoppedVehicleCount;
        // hIn and hOut serve as both a sample count and a window in minutes: hIn for worsening,
        // hOut for recovering or easing out of a state above Slow.
        int hIn = device.SlowIn ?? RadarDevice.DefaultSlowIn;
        int hOut = device.SlowOut ?? RadarDevice.DefaultSlowOut;

        // The starting state is initState if given. Otherwise it is the last logged state stamped
        // strictly before sb.UtcNow, unboxed as long and cast to the enum, or the default when
        // nothing is found.
        TravelTimeState currState = initState ?? sb.Log(deviceId.ToString(), 2, DeviceLogType.TravelTimeState)?.Where(t => t.TimeStamp < sb.UtcNow).Select(t => (TravelTimeState)(long)t.Value!).LastOrDefault() ?? default(TravelTimeState);
        // Null speed samples are dropped, and vehicle counts that are null or not positive are
        // dropped too. A null log gives an empty list.
        List<Pair<DateTime, double?>> occupancies = sb.Log(deviceId.ToString(), Math.Max(hIn, hOut), RadarLogType.Speed)?.Where(t => t.Value != null).Select(t => new Pair<DateTime, double?> { First = t.TimeStamp, Second = (double?)t.Value }).ToList() ?? [];
        List<Pair<DateTime, long?>> vehicles = sb.Log(deviceId.ToString(), Math.Max(hIn, hOut), RadarLogType.VehiclesCount)?.Where(t => t.Value != null && (long?)t.Value > 0).Select(t => new Pair<DateTime, long?> { First = t.TimeStamp, Second = (long?)t.Value }).ToList() ?? [];
        // With no speed samples, or no vehicle samples outside quick-step mode, the state is left
        // unchanged.
        if (!occupancies.Any() || (!vehicles.Any() && !isQuickStep))
        {
            return currState;
        }

        double? lastOcc = occupancies.Last().Second;
        long? lastVeh = vehicles.Count > 0 ? vehicles.Last().Second : null;

        // If lastVeh is null, the lifted comparison is false, so only quick-step mode can pass
        // this check.
        if (lastOcc < stoppedSpeed && (lastVeh > stoppedCount || isQuickStep))
        {
            // Skip with a negative count yields the whole list, so a short history is caught by
            // the count check that follows.
            List<Pair<DateTime, double?>> delayOcc = occupancies.Skip(occupancies.Count - hIn).ToList();
            List<Pair<DateTime, long?>> delayVeh = vehicles.Skip(vehicles.Count - hIn).ToList();
            if (delayOcc.Count < hIn || (delayVeh.Count < hIn && !isQuickStep))
            {
                return currState;
            }

            // Every sample in the window must be below the stopped speed and recent. For example,
            // with hIn = 3 and now 10:00, samples at 09:58 to 10:00 qualify, but one at 09:57
            // fails because 10:00 is not later than 10:00.
            if (delayOcc.All(t => t.Second < stoppedSpeed && t.First.AddMinutes(hIn) > sb.UtcNow) && (isQuickStep || delayVeh.All(t => t.Second > stoppedCount && t.First.AddMinutes(hIn) > sb.UtcNow)))
            {
                return TravelTimeState.Stopped;
            }
        }

        if (lastOcc < slowSpeed && (lastVeh > slowCount || isQuickStep))
        {
            // Hysteresis: entering Slow from a state ordered below it uses hIn, while a state
            // already at or above Slow uses hOut.
            int delay = currState < TravelTimeState.Slow ? hIn : hOut;
            List<Pair<DateTime, double?>> delayOcc = occupancies.Skip(occupancies.Count - delay).ToList();
            List<Pair<DateTime, long?>> delayVeh = vehicles.Skip(vehicles.Count - delay).ToList();
            if (delayOcc.Count < delay || (delayVeh.Count < delay && !isQuickStep))
            {
                return currState;
            }

            // From a state above Slow, dropping to Slow needs every sample at or above the stopped
            // speed, not below the slow speed.
            if (currState > TravelTimeState.Slow)
            {
                if (delayOcc.All(t => t.Second >= stoppedSpeed && t.First.AddMinutes(delay) > sb.UtcNow) && (isQuickStep || delayVeh.All(t => t.Second > slowCount && t.First.AddMinutes(delay) > sb.UtcNow)))
                {
                    return TravelTimeState.Slow;
                }
            }
            else if (delayOcc.All(t => t.Second < slowSpeed && t.First.AddMinutes(delay) > sb.UtcNow) && (isQuickStep || delayVeh.All(t => t.Second > slowCount && t.First.AddMinutes(delay) > sb.UtcNow)))
            {
                return TravelTimeState.Slow;
            }

            // When the last sample is slow but the window does not qualify, the state is kept and
            // the recovery checks are not reached.
            return currState;
        }

        // Ok stays Ok once the last sample is no longer slow, so no recovery window is needed.
        if (currState == TravelTimeState.Ok)
        {
            return currState;
        }

        List<Pair<DateTime, double?>> occDelay = occupancies.Skip(occupancies.Count - hOut).ToList();
        List<Pair<DateTime, long?>> vehDelay = vehicles.Skip(vehicles.Count - hOut).ToList();
        if (occDelay.Count < hOut || (vehDelay.Count < hOut && !isQuickStep))
        {
            return currState;
        }

        // Full recovery needs hOut recent samples at or above free-flow speed, and counts above
        // freeFlowCount unless in quick-step mode.
        if (occDelay.All(t => t.Second >= freeFlowSpeed && t.First.AddMinutes(hOut) > sb.UtcNow) && (isQuickStep || vehDelay.All(t => t.Second > freeFlowCount && t.First.AddMinutes(hOut) > sb.UtcNow)))
        {
            return TravelTimeState.Ok;
        }

        // Partial recovery: the speeds have cleared the stopped threshold but not free-flow, so
        // the state moves only to Slow.
        if (occDelay.All(t => t.Second >= stoppedSpeed && t.First.AddMinutes(hOut) > sb.UtcNow) && (isQuickStep || vehDelay.All(t => t.Second > slowCount && t.First.AddMinutes(hOut) > sb.UtcNow)))
        {
            return TravelTimeState.Slow;
        }

        return currState;
    }
    public override LaneDirection GetDeviceUpstreamDirection(int deviceId)
    {
        // Non-RTMS devices report LaneDirection.Unset.
        if (_configurationBridge.GetDevice(deviceId).GetAwaiter().GetResult() is not RtmsDevice rtmsDevice)
        {
            return LaneDirection.Unset;
        }

        return rtmsDevice.UpstreamDirection;
    }

    public override DeviceInfo GetDeviceInfo(int deviceId)
    {
        ContainerBase device = _configurationBridge.GetDevice(deviceId).GetAwaiter().GetResult();
        // Containers that are not devices get empty text fields and an empty device list, and all
        // other fields keep their defaults.
        if (device is not Device d)
        {
            return new DeviceInfo
            {
                Description = string.Empty,
                Landmark = string.Empty,
                Name = string.Empty,
                Devices = new List<string>(),
                Road = string.Empty,
            };
        }

        DeviceInfo result = new DeviceInfo { Name = d.Name, Description = d.Description, DeviceType = d.Type, Direction = d.Direction, Road = d.Road, MilePost = d.MilePost ?? 0, Landmark = d.Landmark };
        // The VMS default message is looked up by id, and the script stays null when the bridge
        // returns no message.
        if (d is VmsDevice vms && vms.DefaultMessage != null)
        {
            Message defaultMessage = _configurationBridge.GetMessage((int)vms.DefaultMessage).GetAwaiter().GetResult();
            result.DefaultMessage = defaultMessage?.Script;
        }

        if (d is RadarDevice r)
        {
            // The same rounding and default fallback as in SimulateCongestionLevel, so the
            // reported thresholds match the ones used there.
            result.NormalSpeed = (int)Math.Round((decimal)(r.NormalSpeed.Kmh ?? RadarDevice.DefaultNormalSpeedKph), MidpointRounding.AwayFromZero);
            result.SlowSpeed = (int)Math.Round((decimal)(r.SlowSpeed.Kmh ?? RadarDevice.DefaultSlowSpeedKph), MidpointRounding.AwayFromZero);
            result.StoppedSpeed = (int)Math.Round((decimal)(r.StoppedSpeed.Kmh ?? RadarDevice.DefaultStoppedSpeedKph), MidpointRounding.AwayFromZero);
            result.NormalVehicleCount = r.NormalVehicleCount ?? RadarDevice.DefaultNormalVehicleCount;
            result.SlowVehicleCount = r.SlowVehicleCount ?? RadarDevice.DefaultSlowVehicleCount;
            result.StoppedVehicleCount = r.StoppedVehicleCount ?? RadarDevice.DefaultStoppedVehicleCount;
            result.SlowIn = r.SlowIn ?? RadarDevice.DefaultSlowIn;
            result.SlowOut = r.SlowOut ?? RadarDevice.DefaultSlowOut;
        }

        if (d is RtmsDevice rtms)
        {
            result.NormalOccupancy = rtms.NormalOccupancy ?? RtmsDevice.DefaultNormalOccupancy;
            result.SlowOccupancy = rtms.SlowOccupancy ?? RtmsDevice.DefaultSlowOccupancy;
            result.StoppedOccupancy = rtms.StoppedOccupancy ?? RtmsDevice.DefaultStoppedOccupancy;
            result.LaneFilterCount = rtms.LaneFilterCount ?? RtmsDevice.DefaultLaneFilterCount;
            result.LaneFilterMinute = rtms.LaneFilterMinute ?? RtmsDevice.DefaultLaneFilterMinute;
            result.UpstreamDirection = rtms.UpstreamDirection;
            result.DownstreamDirection = rtms.DownstreamDirection;
        }

        if (d is RouteDevice route)
        {
            // An unknown length becomes 0 km. ApplyWorm is true if any related device uses
            // percentage worm values.
            result.Length = (double)route.Length.Kilometers.GetValueOrDefault();
            result.Window = route.AverageLength;
            result.ApplyWorm = route.RelRouteDevices.Any(rel => rel.IsWormValueInPercent);
            // Member device ids are ordered by Position and formatted with the invariant culture,
            // so the strings do not depend on locale.
            result.Devices = route.RelRouteDevices.OrderBy(routeDevice => routeDevice.Position).Select(routeDevice => routeDevice.DeviceId.ToString(CultureInfo.InvariantCulture)).ToList();
        }
        else
        {
            result.Devices = new List<string>();
        }

        return result;
    }

    public override string GetDeviceDescription(int deviceId)
    {
        return _configurationBridge.GetDevice(deviceId).GetAwaiter().GetResult().Description;
    }

    /// <summary>
    /// Returns an empty string for non-VMS devices, a missing default message id, a message the
    /// bridge does not return, or a null script.
    /// </summary>
    public override string GetDefaultMessageScript(int deviceId)
    {
        string message = string.Empty;
        if (_configurationBridge.GetDevice(deviceId).GetAwaiter().GetResult() is VmsDevice vms)
        {
            if (vms.DefaultMessage.HasValue)
            {
                Message defaultMessage = _configurationBridge.GetMessage(vms.DefaultMessage.Value).GetAwaiter().GetResult();
                if (defaultMessage != null)
                {
                    message = defaultMessage.Script;
                }
            }
        }

        return message ?? string.Empty;
    }

    /// <summary>
    /// SimulateCongestionLevel goes through this method, so overriding it changes which devices the
    /// simulation can evaluate.
    /// </summary>
    public override ContainerBase GetContainer(int containerId)
    {
        return _configurationBridge.GetDevice(containerId).GetAwaiter().GetResult();
    }
}

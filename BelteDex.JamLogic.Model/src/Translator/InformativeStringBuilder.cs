/*
 * Turns device model state into localized, human-readable text for display. It covers automate
 * schedules with the push heartbeat, pending push command flags, alarm settings, workflow states,
 * bearings in quadrant or azimuth notation, and what a traffic light controller is showing. The
 * methods share no state and can be called in any order, and where a method lists several entries
 * it puts a newline between them, with none at the end. CanShowAutomateString uses the same
 * conditions under which GetAutomateString writes content, so a caller can check first and skip an
 * empty result.
 */
using System.Text;
using BelteDex.JamLogic.Model.AlarmSettings;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Containers;
using BelteDex.JamLogic.Model.TLD;

namespace BelteDex.JamLogic.Model.Translator;

/// <summary>
/// Class used for building informative strings.
/// </summary>
public static class InformativeStringBuilder
{
    /// <summary>
    /// Determines if its possible to show an automate informative string.
    /// </summary>
    /// <param name="device">The device.</param>
    /// <returns>True if its possible; false otherwise.</returns>
    public static bool CanShowAutomateString(Device device)
    {
        // A null device yields false, in line with GetAutomateString returning null for it.
        if (device == null)
        {
            return false;
        }

        // Any automate entry at all is enough, because GetAutomateString writes a line for every
        // entry, including task types it does not list.
        if (device.Automates?.Any() == true)
        {
            return true;
        }

        // The heartbeat only counts for communication devices that use push connectivity and have
        // push options; a null CommunicationSetting makes the comparison false.
        if (device is CommDevice commDevice && commDevice.CommunicationSetting?.Connectivity == ConnectivityType.Push
            && commDevice.PushOptions != null)
        {
            // Either heartbeat field being non-null and nonzero qualifies; for example,
            // HbFrequency 0 with HbOverride 15 still returns true. GetAutomateString repeats this
            // test word for word.
            if ((commDevice.PushOptions.HbFrequency != null &&
                 commDevice.PushOptions.HbFrequency != 0) ||
                (commDevice.PushOptions.HbOverride != null &&
                 commDevice.PushOptions.HbOverride != 0))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Get's the string representing the automates of a device.
    /// </summary>
    /// <param name="device">The device.</param>
    /// <returns>An informative string about the automates of the device.</returns>
    public static string GetAutomateString(Device device)
    {
        // A null device gives null, while a device with nothing to report gives an empty string.
        if (device == null)
        {
            return null;
        }

        var sb = new StringBuilder();

        if (device.Automates?.Any() == true)
        {
            foreach (var automate in device.Automates)
            {
                // The separator is written before every entry except the first, so the text never
                // ends with a newline.
                if (sb.Length > 0)
                {
                    sb.Append(Environment.NewLine);
                }

                switch (automate.Type)
                {
                    case TaskType.GetModemInformations:
                        sb.Append(LocalizationResource.GetModemInformations);
                        break;
                    case TaskType.GetBearing:
                        sb.Append(LocalizationResource.GetBearing);
                        break;
                    case TaskType.GetSignalStrength:
                        sb.Append(LocalizationResource.GetSignalStrength);
                        break;
                    case TaskType.ActivateMessage:
                        sb.Append(LocalizationResource.ActivateMessage);
                        break;
                    case TaskType.GetBrightness:
                        sb.Append(LocalizationResource.GetBrightness);
                        break;
                    // Any task type not listed above falls back to the status wording, so every
                    // automate still produces a line.
                    default:
                        sb.Append(LocalizationResource.GetStatus);
                        break;
                }

                sb.Append(" ");
                sb.Append(LocalizationResource.EveryMin);

                // The interval in seconds is split into days, hours, minutes and seconds by
                // repeated subtraction. For example, 90061 becomes 1 day (3661 left), 1 hour (61
                // left), 1 minute and 1 second, each count followed by its localized unit word.
                var seconds = automate.Seconds;
                var days = 0;
                var hours = 0;
                var minutes = 0;

                while (seconds >= 24 * 3600)
                {
                    seconds -= 24 * 3600;
                    days++;
                }

                while (seconds >= 3600)
                {
                    seconds -= 3600;
                    hours++;
                }

                while (seconds >= 60)
                {
                    seconds -= 60;
                    minutes++;
                }

                // Units with a count of zero are skipped, so 3600 prints only the hours and 0
                // prints no duration after the "every" text.
                if (days > 0)
                {
                    sb.Append(string.Format(" {0} {1}", days, LocalizationResource.Days));
                }

                if (hours > 0)
                {
                    sb.Append(string.Format(" {0} {1}", hours, LocalizationResource.Hours));
                }

                if (minutes > 0)
                {
                    sb.Append(string.Format(" {0} {1}", minutes, LocalizationResource.Minutes));
                }

                if (seconds > 0)
                {
                    sb.Append(string.Format(" {0} {1}", seconds, LocalizationResource.Seconds));
                }

                // A period suffix is added only for Day or Night; any other PeriodOfDay value adds
                // nothing.
                if (automate.PeriodOfDay == PeriodOfDay.Day)
                {
                    sb.Append($" {LocalizationResource.PeriodOfDay_Day_Tooltip}");
                }

                if (automate.PeriodOfDay == PeriodOfDay.Night)
                {
                    sb.Append($" {LocalizationResource.PeriodOfDay_Night_Tooltip}");
                }
            }
        }

        // This is the same heartbeat test as in CanShowAutomateString, so the two methods agree on
        // when a heartbeat line appears.
        if (device is CommDevice commDevice && commDevice.CommunicationSetting?.Connectivity == ConnectivityType.Push
            && commDevice.PushOptions != null)
        {
            if ((commDevice.PushOptions.HbFrequency != null &&
                 commDevice.PushOptions.HbFrequency != 0) ||
                (commDevice.PushOptions.HbOverride != null &&
                 commDevice.PushOptions.HbOverride != 0))
            {
                var hb = 0;
                // HbOverride is chosen whenever it is non-null, even when it is 0. HbFrequency is
                // read only when HbOverride is null.
                if (commDevice.PushOptions.HbOverride != null)
                {
                    hb = commDevice.PushOptions.HbOverride.Value;
                }
                else if (commDevice.PushOptions.HbFrequency != null)
                {
                    hb = commDevice.PushOptions.HbFrequency.Value;
                }

                // The heartbeat line goes after any automate lines, separated by a newline only if
                // something was already written.
                if (sb.Length > 0)
                {
                    sb.Append(Environment.NewLine);
                }

                sb.Append(LocalizationResource.HeartbeatFrequency);
                sb.Append(" ");
                sb.Append(LocalizationResource.EveryMin);
                // The heartbeat value is printed directly as minutes, without the day and hour
                // breakdown used for automates.
                sb.Append(string.Format(" {0} {1}", hb, LocalizationResource.Minutes));
            }
        }

        return sb.ToString();
    }

    /// <summary>
    /// Get's the string representing the pending commands.
    /// </summary>
    /// <param name="cmd">The pending commands.</param>
    /// <returns>An informative string about the pending commands.</returns>
    public static string GetPendingCmd(PushCommandStatus cmd)
    {
        // Each set flag adds one localized line, in the fixed order of the checks below rather
        // than in bit order. A value with no flags set gives an empty string.
        var sb = new StringBuilder();
        if (cmd.HasFlag(PushCommandStatus.UpdateCongestionLevelConditions))
        {
            sb.Append(LocalizationResource.UpdateCongestionLevelConditions);
        }

        if (cmd.HasFlag(PushCommandStatus.UpdateHbFrequency))
        {
            // This checks whether anything was written yet, so a line break goes only between
            // entries; AppendLine adds Environment.NewLine.
            if (!string.IsNullOrEmpty(sb.ToString()))
            {
                sb.AppendLine();
            }

            sb.Append(LocalizationResource.UpdateHbFrequency);
        }

        if (cmd.HasFlag(PushCommandStatus.UpdateSamplingPeriod))
        {
            if (!string.IsNullOrEmpty(sb.ToString()))
            {
                sb.AppendLine();
            }

            sb.Append(LocalizationResource.UpdatePushPeriod);
        }

        if (cmd.HasFlag(PushCommandStatus.UpdateWakeUpTimeExt))
        {
            if (!string.IsNullOrEmpty(sb.ToString()))
            {
                sb.AppendLine();
            }

            sb.Append(LocalizationResource.UpdateWakeUpTimeExt);
        }

        if (cmd.HasFlag(PushCommandStatus.Reboot))
        {
            if (!string.IsNullOrEmpty(sb.ToString()))
            {
                sb.AppendLine();
            }

            sb.Append(LocalizationResource.Reboot);
        }

        if (cmd.HasFlag(PushCommandStatus.Synchonize))
        {
            if (!string.IsNullOrEmpty(sb.ToString()))
            {
                sb.AppendLine();
            }

            sb.Append(LocalizationResource.Sychronize);
        }

        if (cmd.HasFlag(PushCommandStatus.UpdateMobileWzMode))
        {
            if (!string.IsNullOrEmpty(sb.ToString()))
            {
                sb.AppendLine();
            }

            sb.Append(LocalizationResource.UpdateMobileWzMode);
        }

        if (cmd.HasFlag(PushCommandStatus.UpdateMobileWzGpsSampling))
        {
            if (!string.IsNullOrEmpty(sb.ToString()))
            {
                sb.AppendLine();
            }

            sb.Append(LocalizationResource.UpdateMobileWzGpsSampling);
        }

        if (cmd.HasFlag(PushCommandStatus.UpdateGpsTolerence))
        {
            if (!string.IsNullOrEmpty(sb.ToString()))
            {
                sb.AppendLine();
            }

            sb.Append(LocalizationResource.UpdateGpsTolerence);
        }

        return sb.ToString();
    }

    /// <summary>
    /// Get's the string representing the alarms.
    /// </summary>
    /// <param name="alarms">The alarms.</param>
    /// <returns>An informative string about the alarms.</returns>
    public static string GetAlarmString(IEnumerable<AlarmSetting> alarms)
    {
        // A null or empty sequence returns null rather than an empty string. The sequence is
        // enumerated twice, once by Any and once by the loop.
        if (alarms == null || !alarms.Any())
        {
            return null;
        }

        var sb = new StringBuilder();
        foreach (var alarm in alarms)
        {
            // The separator depends on text already written, so a leading alarm type with no case
            // adds neither text nor a separator.
            if (sb.Length > 0)
            {
                sb.Append(Environment.NewLine);
            }

            // Alarm types with no case below append no text. If one comes after an earlier entry,
            // the newline written above is still kept.
            switch (alarm.Type)
            {
                case AlarmType.CommunicationLoss:
                    sb.Append(LocalizationResource.CommunicationLossActive);
                    break;
                case AlarmType.DefectivePixel:
                    sb.Append(LocalizationResource.DefectivePixelActive);
                    break;
                case AlarmType.LowBattery:
                    sb.Append(LocalizationResource.LowBatteryActive);
                    break;
                case AlarmType.GeoFence:
                    sb.Append(LocalizationResource.GeoFenceActive);
                    break;
                case AlarmType.Temperature:
                    sb.Append(LocalizationResource.TemperatureActive);
                    break;
                case AlarmType.SlowTraffic:
                    sb.Append(LocalizationResource.SlowTrafficActive);
                    break;
                case AlarmType.NoSpeed:
                    // This cast treats every NoSpeed setting as a NoSpeedAlarmSetting; a setting
                    // of another class would throw InvalidCastException. The options pick the
                    // direction, lane or plain wording.
                    switch (((NoSpeedAlarmSetting) alarm).Options)
                    {
                        case AlarmOptions.IsByDirections:
                            sb.Append(LocalizationResource.NoSpeedInDirectionActive);
                            break;
                        case AlarmOptions.IsByLanes:
                            sb.Append(LocalizationResource.NoSpeedInLaneActive);
                            break;
                        default:
                            sb.Append(LocalizationResource.NoSpeedActive);
                            break;
                    }
                    break;
                case AlarmType.BatteryTrend:
                    sb.Append(LocalizationResource.BatteryTrendActive);
                    break;
                case AlarmType.BearingChanged:
                    sb.Append(LocalizationResource.BearingChanged);
                    break;
                case AlarmType.SideOfTheRoadChanged:
                    sb.Append(LocalizationResource.SideOfTheRoadChanged);
                    break;
                case AlarmType.DisplayChanged:
                    sb.Append(LocalizationResource.DisplayChanged);
                    break;
                case AlarmType.TrafficDirectionChanged:
                    sb.Append(LocalizationResource.TrafficDirectionChanged);
                    break;
                case AlarmType.DeploymentStatusChanged:
                    sb.Append(LocalizationResource.DeploymentStatusChanged);
                    break;
                case AlarmType.DashcamVideo:
                    sb.Append(LocalizationResource.DashcamVideo);
                    break;
                case AlarmType.DeviceOff:
                    sb.Append(LocalizationResource.DeviceOff);
                    break;
                case AlarmType.RouteLength:
                    sb.Append(LocalizationResource.RouteLengthChanged);
                    break;
                case AlarmType.IncompleteRoute:
                    sb.Append(LocalizationResource.IncompleteRoute);
                    break;
                case AlarmType.WorkerPresence:
                    sb.Append(LocalizationResource.WorkerPresence);
                    break;
                case AlarmType.PhasePlanChanged:
                    sb.Append(LocalizationResource.PhasePlanChanged);
                    break;
                case AlarmType.LampDefect:
                    sb.Append(LocalizationResource.LampDefect);
                    break;
            }
        }

        return sb.ToString();
    }

    /// <summary>
    /// Get's the string representing the workflow states.
    /// </summary>
    /// <param name="workflows">The workflows.</param>
    /// <param name="isForAdminsOnly">Flag signalling whether if the device is in the admin areas.</param>
    /// <param name="isAdmin">Flag signalling whether if the user is an admin.</param>
    /// <returns>An informative string about the workflow states.</returns>
    public static string GetWorkflowString(IDictionary<int, KeyValuePair<string, WorkflowStateDevice>> workflows, bool isForAdminsOnly, bool isAdmin)
    {
        // The integer keys of the dictionary are ignored. Each value pairs a display name (Key)
        // with a state (Value), and lines follow the dictionary's enumeration order.
        var res = new List<string>();
        // A workflow with exactly this name is relabelled with the generic automation text when
        // the device is in an admin-only area.
        var wzId = "Smart Workzone Wizard";
        foreach (var workflow in workflows)
        {
            // A state other than the three handled below leaves this empty, producing a line such
            // as "Name ()".
            var str = string.Empty;
            if (workflow.Value.Value == WorkflowStateDevice.Running)
            {
                str = LocalizationResource.Running;
            }
            else if (workflow.Value.Value == WorkflowStateDevice.Stopped)
            {
                str = LocalizationResource.Stopped;
            }
            else if (workflow.Value.Value == WorkflowStateDevice.Error)
            {
                // Only admins see the error state; other users see an erroring workflow reported
                // as running.
                str = isAdmin ? LocalizationResource.Error : LocalizationResource.Running;
            }

            // The non-short-circuit & evaluates both operands but gives the same result as &&
            // here. The relabel happens only when both conditions hold.
            if ((workflow.Value.Key == wzId) & isForAdminsOnly)
            {
                res.Add(LocalizationResource.Automation + " (" + str + ")");
            }
            else
            {
                res.Add(workflow.Value.Key + " (" + str + ")");
            }
        }

        // An empty dictionary gives an empty string; a null dictionary throws at the foreach.
        return string.Join(Environment.NewLine, res);
    }

    /// <summary>
    /// Determines the quadrant of a bearing and converts the bearing to the specified cardinal direction notation using localized quadrant abreviations.
    /// </summary>
    /// <param name="bearing">The bearing</param>
    /// <returns>Returns a string of the resolved cardinal direction notation.</returns>
    public static string LocalizeCompassQuadrantBearingDirection(uint bearing)
    {
        // Quadrant notation measures the angle from north or south toward east or west. N, E and S
        // are literal letters, while the west letter comes from the localization resource.
        string res;

        if ((bearing == 0) || (bearing == 360))
        {
            res = "N";
        }
        else if ((bearing > 0) && (bearing < 90))
        {
            // In the first quadrant the bearing is already the angle from north, so 30 gives "N
            // 30° E".
            res = $"N {bearing}° E";
        }
        else if (bearing == 90)
        {
            res = "E";
        }
        else if ((bearing > 90) && (bearing < 180))
        {
            // The angle is measured back from south, so 135 becomes 45 and gives "S 45° E".
            bearing = 180 - bearing;
            res = $"S {bearing}° E";
        }
        else if (bearing == 180)
        {
            res = "S";
        }
        else if ((bearing > 180) && (bearing < 270))
        {
            // The angle is measured past south, so 200 becomes 20 and gives "S 20°" followed by
            // the west abbreviation.
            bearing -= 180;
            res = $"S {bearing}° {LocalizationResource.ShortWest}";
        }
        else if (bearing == 270)
        {
            res = LocalizationResource.ShortWest;
        }
        else if ((bearing > 270) && (bearing < 360))
        {
            // The angle is measured back from north, so 300 becomes 60 and gives "N 60°" followed
            // by the west abbreviation.
            bearing = 360 - bearing;
            res = $"N {bearing}° {LocalizationResource.ShortWest}";
        }
        else
        {
            // Being a uint, the bearing can't be negative, so only values above 360 reach this
            // branch and produce an empty string.
            res = string.Empty;
        }

        return res;
    }

    /// <summary>
    /// Determines the quadrant of a bearing and converts the bearing to the specified azimuth from true north using localized quadrant abreviations.
    /// </summary>
    /// <param name="bearing"></param>
    /// <returns>Returns a string of the resolved azimuth.</returns>
    public static string LocalizeAzimuthFromTrueNorthBearingDirection(uint bearing)
    {
        // Azimuth notation keeps the full bearing and only prefixes a direction label; the D3
        // format pads the number to three digits.
        string res;

        if ((bearing == 0) || (bearing == 360))
        {
            // Both 0 and 360 map to north but print their own value, "N 000°" and "N 360°".
            res = $"N {bearing:D3}°";
        }
        else if ((bearing > 0) && (bearing < 90))
        {
            // Any bearing strictly between the cardinal points gets the intercardinal label, so 45
            // gives "NE 045°".
            res = $"NE {bearing:D3}°";
        }
        else if (bearing == 90)
        {
            res = $"E {bearing:D3}°";
        }
        else if ((bearing > 90) && (bearing < 180))
        {
            res = $"SE {bearing:D3}°";
        }
        else if (bearing == 180)
        {
            res = $"S {bearing:D3}°";
        }
        else if ((bearing > 180) && (bearing < 270))
        {
            // The west letter comes from resources and is joined to S or N with no space, so 200
            // gives "S" plus that letter, then " 200°".
            res = $"S{LocalizationResource.ShortWest} {bearing:D3}°";
        }
        else if (bearing == 270)
        {
            res = $"{LocalizationResource.ShortWest} {bearing:D3}°";
        }
        else if ((bearing > 270) && (bearing < 360))
        {
            res = $"N{LocalizationResource.ShortWest} {bearing:D3}°";
        }
        else
        {
            // Bearings above 360 produce an empty string, as in the quadrant variant.
            res = string.Empty;
        }

        return res;
    }

    /// <summary>
    /// Get a string of the traffic light controller's current display/phase/state.
    /// </summary>
    /// <param name="tld">The spec86 traffic light controller.</param>
    /// <returns>A string of the traffic light controller's current display/phase/state.</returns>
    public static string TldCurrentDisplayToString(TldDevice tld)
    {
        // A null controller gives an empty string rather than an exception.
        if (tld == null)
        {
            return string.Empty;
        }

        // When the second component of State carries the DeviceOff flag, nothing is shown,
        // whatever the phase plan or idle mode.
        if (tld.State.Second.HasFlag(DeviceState.DeviceOff))
        {
            return string.Empty;
        }

        // When the phase plan has a cycle, the result depends only on that cycle; the idle-mode
        // checks further down run only when Cycle is null.
        if (tld?.PhasePlan?.Cycle != null)
        {
            // PhaseColor (YELLOW FLASH)
            if (tld.PhasePlan.Cycle
                    .All(c =>
                    {
                        // Every phase must have no green time, nonzero yellow, zero red clearance
                        // and flashing yellow movements. Because All is true for an empty
                        // sequence, an empty Cycle also matches here and returns yellow flash.
                        return c.MinGreen == 0 &&
                         c.MaxGreens.All(g => g == 0) &&
                         c.Yellow != 0 &&
                         c.RedClearance == 0 &&
                         c.FlashingYellowMovementsField != 0;
                    }))
            {
                return LocalizationResource.Yellow + " " + LocalizationResource.Flash;
            }

            // PhaseColor (RED FLASH)
            if (tld.PhasePlan.Cycle
                    .All(c =>
                    {
                        // The four colour tests run in a fixed order and the first match wins. A
                        // cycle that would pass both the yellow flash and the yellow solid test is
                        // reported as flashing.
                        return c.MinGreen == 0 &&
                         c.MaxGreens.All(g => g == 0) &&
                         c.Yellow == 0 &&
                         c.RedClearance != 0 &&
                         c.FlashingRedMovementsField != 0;
                    }))
            {
                return LocalizationResource.Red + " " + LocalizationResource.Flash;
            }

            // PhaseColor (YELLOW ON)
            if (tld.PhasePlan.Cycle
                    .All(c =>
                    {
                        return c.MinGreen == 0 &&
                         c.MaxGreens.All(g => g == 0) &&
                         c.Yellow != 0 &&
                         c.RedClearance == 0 &&
                         c.MovementsField != 0;
                    }))
            {
                return LocalizationResource.Yellow + " " + LocalizationResource.Solid;
            }

            // PhaseColor (RED ON)
            if (tld.PhasePlan.Cycle
                    .All(c =>
                    {
                        return c.MinGreen == 0 &&
                         c.MaxGreens.All(g => g == 0) &&
                         c.Yellow == 0 &&
                         c.RedClearance != 0 &&
                         c.MovementsField != 0;
                    }))
            {
                return LocalizationResource.Red + " " + LocalizationResource.Solid;
            }

            // TMS NAME
            var sb = new StringBuilder();

            // If no colour pattern matched, the text is the phase plan label, the plan name on its
            // own line, and a parenthesised control mode.
            sb.AppendLine($"{LocalizationResource.PhasePlan}:");
            sb.AppendLine($"{tld.PhasePlan.Name}");

            // Manual control takes precedence over any actuation classification of the phases.
            if (tld.PhasePlan.IsManualControl)
            {
                sb.Append($"({LocalizationResource.ManualControl})");
            }

            // Fully Actuated
            else if (tld.PhasePlan.Cycle.All(t => t.ActivationType == TldActivationType.Call))
            {
                // Every phase activated on call means fully actuated.
                sb.Append($"({LocalizationResource.FullyActuated})");
            }

            // Semi Actuated
            else if (tld.PhasePlan.Cycle.Any(t => t.ActivationType == TldActivationType.Call))
            {
                // This is reached only when the All check above failed, so Any here means a mix of
                // call and non-call phases.
                sb.Append($"({LocalizationResource.SemiActuated})");
            }

            // Pre-Timed
            else if (tld.PhasePlan.Cycle.All(t => t.ActivationType != TldActivationType.Call))
            {
                // This condition is the complement of the Any check above, so it always holds when
                // reached, meaning no phase is activated on call.
                sb.Append($"({LocalizationResource.PreTimed})");
            }

            return sb.ToString();
        }

        // DEVICE STATE
        // Red Flash
        if (tld.IdleMode == TldLightState.RedFlash)
        {
            // Without a cycle, the idle mode decides the text; any idle mode other than the four
            // below gives an empty string.
            return LocalizationResource.Red + " " + LocalizationResource.Flash;
        }

        // Yellow Flash
        if (tld.IdleMode == TldLightState.YellowFlash)
        {
            return LocalizationResource.Yellow + " " + LocalizationResource.Flash;
        }

        // Red Solid
        if (tld.IdleMode == TldLightState.RedOn)
        {
            return LocalizationResource.Red + " " + LocalizationResource.Solid;
        }

        // Yellow Solid
        if (tld.IdleMode == TldLightState.YellowOn)
        {
            return LocalizationResource.Yellow + " " + LocalizationResource.Solid;
        }

        return string.Empty;
    }
}

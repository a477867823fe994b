/*
 * Turns model enum values into display text, mostly by looking up strings on LocalizationResource
 * and, for a few members, by returning fixed English text or the member's own identifier. Every
 * method is static and holds no fields, so they can be called in any order without setup. The
 * single-value methods each run one switch and fall back to an empty string for anything not
 * listed, except the last-reset mapping, which falls back to the identifier. The device-state
 * method instead checks every member against a set of flags and joins the texts that match. One
 * pair of methods converts a travel-time state to and from fixed strings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.Model.Translator
{
    /// <summary>
    /// Static class for translating enum to display format
    /// </summary>
    public static class EnumTranslator
    {
        /// <summary>
        /// Localizes the device state.
        /// <see cref="Constants.DeviceState"/>
        /// </summary>
        /// <param name="state">State flags of the device.</param>
        /// <returns>Set of text representing the specific device state.</returns>
        public static string LocalizeDeviceState(DeviceState state)
        {
            // Collects one text per matched member. An empty list at the end is what selects the
            // OK text, so items must be added only for recognised flags.
            var values = new List<string>();

            // Enum.GetValues returns the members sorted by their unsigned numeric value, so the
            // joined text lists states in that numeric order, not in the order of the cases below.
            // For example, with Collision and LowBattery both set, whichever of the two has the
            // smaller value comes first in the output.
            foreach (var value in Enum.GetValues(typeof(DeviceState)))
            {
                // HasFlag checks that every bit of the member is also set in state, that is (state
                // & value) == value. A member that combines several bits therefore matches only
                // when all of its bits are present. A member whose value is zero would match every
                // state, including an empty one.
                if (state.HasFlag((Enum)value) && value is DeviceState)
                {
                    // Members with no case here can be set in state but add no text. A new
                    // DeviceState member that should be shown needs its own case; without one, a
                    // state carrying only that flag is reported as OK.
                    switch ((DeviceState)value)
                    {
                        // Each case appends exactly one resource, so the number of texts in the
                        // result equals the number of listed members whose bits are all set.
                        case DeviceState.AttachedDevice: values.Add(LocalizationResource.AttachedDeviceError); break;
                        case DeviceState.ClimateControlSystem: values.Add(LocalizationResource.ClimateCtrlError); break;
                        case DeviceState.Collision: values.Add(LocalizationResource.CollisionError); break;
                        case DeviceState.CommunicationTimeout: values.Add(LocalizationResource.CommunicationTimeout); break;
                        case DeviceState.Controller: values.Add(LocalizationResource.ControllerError); break;
                        case DeviceState.CriticalTemp: values.Add(LocalizationResource.TemperatureCritical); break;
                        case DeviceState.DeviceTimeout: values.Add(LocalizationResource.DeviceTimeout); break;
                        case DeviceState.DrumRotorSign: values.Add(LocalizationResource.DrumRotorError); break;
                        // Error, Message and Other map to resources with different names
                        // (SystemError, ActivationError and UnknownError). Searching the resources
                        // by member name will not find their labels.
                        case DeviceState.Error: values.Add(LocalizationResource.SystemError); break;
                        case DeviceState.GateBlocked: values.Add(LocalizationResource.GateBlockedError); break;
                        case DeviceState.GeoFence: values.Add(LocalizationResource.GeoFenceError); break;
                        case DeviceState.GpsError: values.Add(LocalizationResource.GPSError); break;
                        case DeviceState.Humidity: values.Add(LocalizationResource.HumiditySensorError); break;
                        case DeviceState.InvalidHardware: values.Add(LocalizationResource.InvalidHardware); break;
                        case DeviceState.Lamp: values.Add(LocalizationResource.LampError); break;
                        // LowBatteryError is also returned by LocalizeAlert for
                        // AlarmType.LowBattery, so editing that resource changes both outputs.
                        case DeviceState.LowBattery: values.Add(LocalizationResource.LowBatteryError); break;
                        case DeviceState.MailError: values.Add(LocalizationResource.MailSystemError); break;
                        case DeviceState.Message: values.Add(LocalizationResource.ActivationError); break;
                        case DeviceState.NoSpeed: values.Add(LocalizationResource.NoSpeedError); break;
                        // IncompleteRoute and DeviceOff below share their resources with the
                        // matching AlarmType cases in LocalizeAlert.
                        case DeviceState.IncompleteRoute: values.Add(LocalizationResource.IncompleteRoute); break;
                        case DeviceState.OpenDoor: values.Add(LocalizationResource.DoorOpen); break;
                        case DeviceState.Other: values.Add(LocalizationResource.UnknownError); break;
                        case DeviceState.Photocell: values.Add(LocalizationResource.PhotocellError); break;
                        case DeviceState.Pixel: values.Add(LocalizationResource.PixelError); break;
                        case DeviceState.Power: values.Add(LocalizationResource.PowerSourceError); break;
                        case DeviceState.TimeZoneError: values.Add(LocalizationResource.TimeZoneError); break;
                        case DeviceState.WarningTemp: values.Add(LocalizationResource.TemperatureWarning); break;
                        case DeviceState.MasterAlarm: values.Add(LocalizationResource.MasterAlarm); break;
                        case DeviceState.MaxRadioRetries: values.Add(LocalizationResource.MaxRadioRetries); break;
                        case DeviceState.NoSpeedInDirection: values.Add(LocalizationResource.NoSpeedInDirectionError); break;
                        case DeviceState.NoSpeedInLane: values.Add(LocalizationResource.NoSpeedInLaneError); break;
                        // This member maps to a resource whose name differs from the member name,
                        // so the label is found under that resource name.
                        case DeviceState.ControllerUpdateRequired: values.Add(LocalizationResource.ContollerUpdateRequiredForEmnify); break;
                        case DeviceState.BearingError: values.Add(LocalizationResource.BearingError); break;
                        // Each DisplayOff_ member maps to its own SignOffReason resource. Because
                        // they are separate members, several reasons set together produce several
                        // texts in the joined result.
                        case DeviceState.DisplayOff_DisplayError: values.Add(LocalizationResource.SignOffReasonDisplayError); break;
                        case DeviceState.DisplayOff_LowPower: values.Add(LocalizationResource.SignOffReasonLowPower); break;
                        case DeviceState.DisplayOff_SignPositionDown: values.Add(LocalizationResource.SignOffReasonSignPositionDown); break;
                        case DeviceState.DisplayOff_CriticalTemperature: values.Add(LocalizationResource.SignOffReasonCriticalTemperature); break;
                        case DeviceState.DisplayOff_Io: values.Add(LocalizationResource.SignOffReasonIo); break;
                        case DeviceState.DisplayOff_PixelErrorThreshold: values.Add(LocalizationResource.SignOffReasonRtaPixelErrorThreshold); break;
                        case DeviceState.DisplayOff_DisplaySwitch: values.Add(LocalizationResource.SignOffReasonSignDisplaySwitch); break;
                        case DeviceState.Undeployed: values.Add(LocalizationResource.SignUndeployed); break;
                        case DeviceState.DeviceOff: values.Add(LocalizationResource.DeviceOff); break;
                        case DeviceState.DeviceNotRegistred: values.Add(LocalizationResource.DeviceNotRegistred); break;
                        case DeviceState.Intrusion: values.Add(LocalizationResource.Intrusion); break;
                        case DeviceState.ManualAlarm: values.Add(LocalizationResource.ManualAlarm); break;
                        case DeviceState.DadError: values.Add(LocalizationResource.DadError); break;
                        case DeviceState.Deactivated: values.Add(LocalizationResource.Deactivated); break;
                    }
                }
            }

            // No recognised flag matched. This covers a zero state and a state holding only
            // members without a case. In both situations the single OK text is shown instead of an
            // empty string.
            if (!values.Any())
            {
                return LocalizationResource.OK;
            }
            else
            {
                // Texts are separated by a comma and a space, with no leading or trailing
                // separator. A single match yields that text alone; for example, with only
                // GpsError set the result is just the GPSError resource.
                return String.Join(", ", values.ToArray());
            }
        }

        /// <summary>
        /// Localizes the side of the road.
        /// <see cref="Constants.SideOfTheRoad"/>
        /// </summary>
        /// <param name="side">Side of the road of the device.</param>
        /// <returns>Text representing the specific side of the road.</returns>
        public static string LocalizeSideOfTheRoad(SideOfTheRoad side)
        {
            // A plain value-to-text lookup. Each listed member returns its resource, and anything
            // else, such as a number cast to SideOfTheRoad that names no member, drops to the
            // empty-string default instead of throwing.
            switch (side)
            {
                // Left and Right are the same resources LocalizeDrivingSide uses, so a wording
                // change shows up in both places.
                case SideOfTheRoad.Left: return LocalizationResource.Left;
                case SideOfTheRoad.Right: return LocalizationResource.Right;
                case SideOfTheRoad.OnRoad: return LocalizationResource.OnRoad;
                case SideOfTheRoad.Unset: return LocalizationResource.Unset;
                // Callers get an empty string here, not an exception, so a blank label is the only
                // sign of an unmapped value.
                default:
                    {
                        return string.Empty;
                    }
            }
        }

        /// <summary>
        /// Localizes the device direction.
        /// <see cref="Constants.DeviceDirection"/>
        /// </summary>
        /// <param name="direction">Direction representing the device direction.</param>
        /// <returns>Text representing the specific device direction.</returns>
        public static string LocalizeDeviceDirection(DeviceDirection direction)
        {
            // Unset is shown as the Unknown resource, not the Unset resource that most other
            // methods in this class use for their Unset members.
            switch (direction)
            {
                case DeviceDirection.Unset: return LocalizationResource.Unknown;
                // The two-letter members map to full compass words: EB to East, WB to West, NB to
                // North and SB to South.
                case DeviceDirection.EB: return LocalizationResource.East;
                case DeviceDirection.WB: return LocalizationResource.West;
                case DeviceDirection.NB: return LocalizationResource.North;
                case DeviceDirection.SB: return LocalizationResource.South;
                default:
                    {
                        return string.Empty;
                    }
            }
        }

        /// <summary>
        /// Localizes the Automation.
        /// <see cref="Constants.TaskType"/>
        /// </summary>
        /// <param name="type">Automation type.</param>
        /// <returns>Text representing the specific Automation.</returns>
        public static string LocalizeAutomation(TaskType type)
        {
            // Only four TaskType members have a label. Any other task type, whether defined in the
            // enum or not, returns an empty string, so a caller showing the result sees a blank
            // rather than an error.
            switch (type)
            {
                case TaskType.GetStatus: return LocalizationResource.GetStatus;
                case TaskType.GetModemInformations: return LocalizationResource.GetModemInformations;
                case TaskType.ActivateMessage: return LocalizationResource.ActivateMessage;
                case TaskType.GetBrightness: return LocalizationResource.GetBrightness;
                default:
                    {
                        return string.Empty;
                    }
            }
        }

        /// <summary>
        /// Localizes the alert.
        /// <see cref="AlarmType"/>
        /// </summary>
        /// <param name="type">Alert corresponding to a <see cref="AlarmType"/></param>
        /// <returns>Text representing the specific alert.</returns>
        public static string LocalizeAlert(AlarmType type)
        {
            // Most alarm types map to a resource of the same name. The exceptions are
            // CommunicationLoss, which uses CommLoss, LowBattery, which uses LowBatteryError, and
            // RouteLength, which uses RouteLengthChanged. Any alarm type not listed returns an
            // empty string.
            switch (type)
            {
                case AlarmType.BatteryTrend: return LocalizationResource.BatteryTrend;
                case AlarmType.CommunicationLoss: return LocalizationResource.CommLoss;
                case AlarmType.DashcamVideo: return LocalizationResource.DashcamVideo;
                case AlarmType.DefectivePixel: return LocalizationResource.DefectivePixel;
                case AlarmType.GeoFence: return LocalizationResource.GeoFence;
                // This is the same resource LocalizeDeviceState shows for the LowBattery flag, so
                // alert and device-state texts read alike.
                case AlarmType.LowBattery: return LocalizationResource.LowBatteryError;
                case AlarmType.NoSpeed: return LocalizationResource.NoSpeed;
                case AlarmType.SlowTraffic: return LocalizationResource.SlowTraffic;
                case AlarmType.Temperature: return LocalizationResource.Temperature;
                case AlarmType.BearingChanged: return LocalizationResource.BearingChanged;
                case AlarmType.SideOfTheRoadChanged: return LocalizationResource.SideOfTheRoadChanged;
                case AlarmType.DisplayChanged: return LocalizationResource.DisplayChanged;
                case AlarmType.TrafficDirectionChanged: return LocalizationResource.TrafficDirectionChanged;
                case AlarmType.DeploymentStatusChanged: return LocalizationResource.DeploymentStatusChanged;
                // DeviceOff and IncompleteRoute reuse the resources of the matching DeviceState
                // flags, so both methods print identical wording for them.
                case AlarmType.DeviceOff: return LocalizationResource.DeviceOff;
                case AlarmType.RouteLength: return LocalizationResource.RouteLengthChanged;
                case AlarmType.IncompleteRoute: return LocalizationResource.IncompleteRoute;
                case AlarmType.WorkerPresence: return LocalizationResource.WorkerPresence;
                case AlarmType.PhasePlanChanged: return LocalizationResource.PhasePlanChanged;
                case AlarmType.LampDefect: return LocalizationResource.LampDefect;
                default:
                    {
                        return string.Empty;
                    }
            }
        }

        /// <summary>
        /// Localizes the GPS source.
        /// <see cref="GpsSourceTypes"/>
        /// </summary>
        /// <param name="source">GpsSourceTypes corresponding to location's <see cref="GpsSourceTypes"/>.</param>
        /// <returns>Text representing the specific location's source.</returns>
        public static string LocalizeGpsSource(GpsSourceTypes source)
        {
            // Manual and Device come from resources. Device is the same resource LocalizePowerType
            // uses.
            switch (source)
            {
                case GpsSourceTypes.Manual: return LocalizationResource.Manual;
                case GpsSourceTypes.Device: return LocalizationResource.Device;
                // Modem is fixed English text and does not change with the loaded resources.
                case GpsSourceTypes.Modem: return "Modem";
                default:
                    {
                        return string.Empty;
                    }
            }
        }

        /// <summary>
        /// Localizes the type of the modem.
        /// <see cref="ModemTypes"/>
        /// </summary>
        /// <param name="type">Type of the Modem communication.</param>
        /// <returns>Text representing the specific Modem type.</returns>
        public static string LocalizeModemType(ModemTypes type)
        {
            // Only Unset goes through a resource. Most vendor names are the enum identifier from
            // ToString, so renaming one of those members changes the text users see.
            switch (type)
            {
                case ModemTypes.Unset: return LocalizationResource.Unset;
                case ModemTypes.SierraWireless: return ModemTypes.SierraWireless.ToString();
                case ModemTypes.Digi: return ModemTypes.Digi.ToString();
                case ModemTypes.Cypress: return ModemTypes.Cypress.ToString();
                // BelteDex is a literal rather than ToString, so its text stays fixed even if the
                // member is renamed.
                case ModemTypes.BelteDex: return "BelteDex";
                case ModemTypes.Microhard: return ModemTypes.Microhard.ToString();
                default:
                    {
                        return string.Empty;
                    }
            }
        }

        /// <summary>
        /// Localizes the type of the connectivity.
        /// <see cref="ConnectivityType"/>
        /// </summary>
        /// <param name="type">Type of the network connection.</param>
        /// <returns>Text representing the specific network connectivity type.</returns>
        public static string LocalizeConnectivityType(ConnectivityType type)
        {
            // Each connection state maps to the resource with its own name. An undefined value
            // gives an empty string.
            switch (type)
            {
                case ConnectivityType.Offline: return LocalizationResource.Offline;
                case ConnectivityType.Online: return LocalizationResource.Online;
                case ConnectivityType.Virtual: return LocalizationResource.Virtual;
                case ConnectivityType.Suspended: return LocalizationResource.Suspended;
                default:
                    {
                        return string.Empty;
                    }
            }
        }

        /// <summary>
        /// Localizes the type of the weather station.
        /// <see cref="WeatherStationTypes"/>
        /// </summary>
        /// <param name="type">Type of the weather station.</param>
        /// <returns>Text representing the specific weather station type.</returns>
        public static string LocalizeWeatherStationType(WeatherStationTypes type)
        {
            // Vaisala and FTS360 are shown as their member identifiers through ToString. The other
            // three use resources.
            switch (type)
            {
                case WeatherStationTypes.EnvironnementCanada: return LocalizationResource.EnvironmentCanada;
                case WeatherStationTypes.EnvironnementCanadaXML: return LocalizationResource.EnvironmentCanadaXML;
                case WeatherStationTypes.Vaisala: return WeatherStationTypes.Vaisala.ToString();
                case WeatherStationTypes.Envirotec: return LocalizationResource.Envirotec;
                case WeatherStationTypes.FTS360: return WeatherStationTypes.FTS360.ToString();
                default:
                    {
                        return String.Empty;
                    }
            }
        }

        /// <summary>
        /// Localizes the type of the PTSS.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns>Text representing the specific PTSS type.</returns>
        public static string LocalizePtssType(PtssType type)
        {
            // Both labels are fixed English text, not resources, so they read the same whatever
            // resources are loaded.
            switch (type)
            {
                case PtssType.Ptss: return "Gen1 (PTSS)";
                case PtssType.Tld: return "Gen2 & 3 (TLD)";
                default:
                    {
                        return String.Empty;
                    }
            }
        }

        /// <summary>
        /// Localizes the power source option.
        /// <see cref="PowerSourceType"/>
        /// </summary>
        /// <param name="option">Power source.</param>
        /// <returns>Text representing the specific power source.</returns>
        public static string LocalizePowerType(PowerSourceType option)
        {
            // Device reuses the resource LocalizeGpsSource shows for its Device member. Modem is
            // the member identifier from ToString.
            switch (option)
            {
                case PowerSourceType.Device: return LocalizationResource.Device;
                case PowerSourceType.Modem: return PowerSourceType.Modem.ToString();
                default:
                    {
                        return string.Empty;
                    }
            }
        }

        /// <summary>
        /// Localizes the alarm option.
        /// <see cref="AlarmOptions"/>
        /// </summary>
        /// <param name="option">Current alarm option.</param>
        /// <returns>Text representing alarm option.</returns>
        public static string LocalizeAlarmOptions(AlarmOptions option)
        {
            // The labels drop the Is prefix: IsDownstream shows Downstream, IsByDirections shows
            // Directions and IsByLanes shows Lanes. Only these exact values match, so a value that
            // combines two of them equals no case and falls to the empty default.
            switch (option)
            {
                case AlarmOptions.None: return LocalizationResource.None;
                case AlarmOptions.IsDownstream: return LocalizationResource.Downstream;
                case AlarmOptions.IsByDirections: return LocalizationResource.Directions;
                case AlarmOptions.IsByLanes: return LocalizationResource.Lanes;
                default:
                    {
                        return string.Empty;
                    }
            }
        }

        /// <summary>
        /// Localizes the travel time state.
        /// <see cref="TravelTimeState"/>
        /// </summary>
        /// <param name="option">Current travel time state.</param>
        /// <returns>Text representing travel time state.</returns>
        public static string LocalizeTravelTimeState(TravelTimeState option)
        {
            // Ok returns the literal "OK" rather than a resource, unlike LocalizeDeviceState,
            // which uses the OK resource for its all-clear text.
            switch (option)
            {
                case TravelTimeState.InTrouble: return LocalizationResource.InTrouble;
                case TravelTimeState.Ok: return "OK";
                case TravelTimeState.Slow: return LocalizationResource.Slow;
                case TravelTimeState.Stopped: return LocalizationResource.Stopped;
                case TravelTimeState.VerySlow: return LocalizationResource.VerySlow;
                case TravelTimeState.Unknown: return LocalizationResource.Unknown;
                // Any state outside the six listed, including an undefined number, shows as an
                // empty string.
                default: return string.Empty;
            }
        }

        /// <summary>
        /// Localizes the activation trigger type.
        /// <see cref="ActivationType"/>
        /// </summary>
        /// <param name="type">The activation type.</param>
        /// <returns>Text representing the activation type.</returns>
        public static string LocalizeActivationType(ActivationType type)
        {
            // Local is shown as its member identifier through ToString. Every other listed trigger
            // uses a resource.
            switch (type)
            {
                case ActivationType.Automation: return LocalizationResource.Automation;
                case ActivationType.Local: return ActivationType.Local.ToString();
                case ActivationType.NtcipEvent: return LocalizationResource.NtcipEvent;
                case ActivationType.Other: return LocalizationResource.Other;
                case ActivationType.Override: return LocalizationResource.Override;
                case ActivationType.Schedule: return LocalizationResource.Schedule;
                case ActivationType.User: return LocalizationResource.User;
                default:
                    {
                        return string.Empty;
                    }
            }
        }

        /// <summary>
        /// Localizes the last reset type.
        /// <see cref="LastResetType"/>
        /// </summary>
        /// <param name="type">The Type.</param>
        /// <returns>Text representing the last reset type.</returns>
        public static string LocalizeLastResetType(LastResetType type)
        {
            // Unlike the other single-value methods, anything not listed here falls back to the
            // enum's own ToString instead of an empty string, so the caller gets non-empty text.
            switch (type)
            {
                case LastResetType.PowerReset: return LocalizationResource.PowerReset;
                case LastResetType.ResetNowCommand: return LocalizationResource.ResetNowCommand;
                case LastResetType.Rs232TimeOut: return LocalizationResource.Rs232TimeOut;
                case LastResetType.Rs485TimeOut: return LocalizationResource.Rs485TimeOut;
                default:
                    {
                        // For a defined member without a case, this is its identifier, so a new
                        // reset type appears under its code name until a case and a resource are
                        // added.
                        return type.ToString();
                    }
            }
        }

        /// <summary>
        /// Localizes the surface condition.
        /// </summary>
        /// <param name="condition">The condition.</param>
        /// <returns>Text representing the surface condition type.</returns>
        public static string LocalizeSurfaceCondition(SurfaceCondition condition)
        {
            // Every listed condition except Absorption uses a resource; Absorption is fixed
            // English text. ChemicalWet and ChemicallyWet are distinct members with distinct
            // resources, so both need entries in the resource set.
            switch (condition)
            {
                case SurfaceCondition.Absorption: return "Absorption";
                case SurfaceCondition.Other: return LocalizationResource.Other;
                case SurfaceCondition.AbsorptionAtDewpoint: return LocalizationResource.AbsorptionAtDewpoint;
                case SurfaceCondition.ChemicalWet: return LocalizationResource.ChemicalWet;
                case SurfaceCondition.ChemicallyWet: return LocalizationResource.ChemicallyWet;
                case SurfaceCondition.ComFail: return LocalizationResource.ComFail;
                case SurfaceCondition.ComInit: return LocalizationResource.ComInit;
                case SurfaceCondition.Damp: return LocalizationResource.Damp;
                case SurfaceCondition.Dew: return LocalizationResource.Dew;
                case SurfaceCondition.Dry: return LocalizationResource.Dry;
                case SurfaceCondition.Error: return LocalizationResource.Error;
                case SurfaceCondition.Frost: return LocalizationResource.Frost;
                case SurfaceCondition.IceWarning: return LocalizationResource.IceWarning;
                case SurfaceCondition.IceWatch: return LocalizationResource.IceWatch;
                case SurfaceCondition.NoReport: return LocalizationResource.NoReport;
                case SurfaceCondition.Slush: return LocalizationResource.Slush;
                case SurfaceCondition.WetBelowFreezing: return LocalizationResource.WetBelowFreezing;
                case SurfaceCondition.WetAboveFreezing: return LocalizationResource.WetAboveFreezing;
                case SurfaceCondition.Wet: return LocalizationResource.Wet;
                case SurfaceCondition.Unset: return LocalizationResource.Unset;
                case SurfaceCondition.TraceMoisture: return LocalizationResource.TraceMoisture;
                case SurfaceCondition.SnowWatch: return LocalizationResource.SnowWatch;
                case SurfaceCondition.SnowWarning: return LocalizationResource.SnowWarning;
                case SurfaceCondition.SnowIceWatch: return LocalizationResource.SnowIceWatch;
                case SurfaceCondition.SnowIceWarning: return LocalizationResource.SnowIceWarning;
                default:
                    {
                        return string.Empty;
                    }
            }
        }

        /// <summary>
        /// Localizes the intensity of the precipitation.
        /// </summary>
        /// <param name="intensity">The intensity.</param>
        /// <returns>The precipitation's intensity</returns>
        public static string LocalizePrecipitationIntensity(PrecipitationIntensity intensity)
        {
            // Each intensity maps to the resource with its own name. None, Unset, Unknown, Light,
            // Initialized, NoData and Other are shared with other methods in this class, so their
            // wording is common across weather fields.
            switch (intensity)
            {
                case PrecipitationIntensity.Heavy: return LocalizationResource.Heavy;
                case PrecipitationIntensity.Unset: return LocalizationResource.Unset;
                case PrecipitationIntensity.Unknown: return LocalizationResource.Unknown;
                case PrecipitationIntensity.Slight: return LocalizationResource.Slight;
                case PrecipitationIntensity.Reserved: return LocalizationResource.Reserved;
                case PrecipitationIntensity.NoData: return LocalizationResource.NoData;
                case PrecipitationIntensity.None: return LocalizationResource.None;
                case PrecipitationIntensity.Moderate: return LocalizationResource.Moderate;
                case PrecipitationIntensity.Light: return LocalizationResource.Light;
                case PrecipitationIntensity.Initialized: return LocalizationResource.Initialized;
                case PrecipitationIntensity.Other: return LocalizationResource.Other;
                default:
                    {
                        return string.Empty;
                    }
            }
        }

        /// <summary>
        /// Localizes the type of the precipitation.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns>The precipitation's type</returns>
        public static string LocalizePrecipitationType(PrecipitationType type)
        {
            // A one-to-one lookup by member name, sharing several generic resources with
            // LocalizePrecipitationIntensity. Values not listed give an empty string.
            switch (type)
            {
                case PrecipitationType.Yes: return LocalizationResource.Yes;
                case PrecipitationType.Upper: return LocalizationResource.Upper;
                case PrecipitationType.Unset: return LocalizationResource.Unset;
                case PrecipitationType.Unidentified: return LocalizationResource.Unidentified;
                case PrecipitationType.Snow: return LocalizationResource.Snow;
                case PrecipitationType.Sleet: return LocalizationResource.Sleet;
                case PrecipitationType.Rain: return LocalizationResource.Rain;
                case PrecipitationType.None: return LocalizationResource.None;
                case PrecipitationType.NoData: return LocalizationResource.NoData;
                case PrecipitationType.NoCom: return LocalizationResource.NoCom;
                case PrecipitationType.Lower: return LocalizationResource.Lower;
                case PrecipitationType.LightFreezing: return LocalizationResource.LightFreezing;
                case PrecipitationType.Light: return LocalizationResource.Light;
                case PrecipitationType.LenDirty: return LocalizationResource.LenDirty;
                case PrecipitationType.Initialized: return LocalizationResource.Initialized;
                case PrecipitationType.Hail: return LocalizationResource.Hail;
                case PrecipitationType.Frozen: return LocalizationResource.Frozen;
                case PrecipitationType.FreezingRain: return LocalizationResource.FreezingRain;
                case PrecipitationType.Fault: return LocalizationResource.Fault;
                case PrecipitationType.Both: return LocalizationResource.Both;
                case PrecipitationType.Mixed: return LocalizationResource.Mixed;
                case PrecipitationType.Other: return LocalizationResource.Other;
                default:
                    {
                        return string.Empty;
                    }
            }
        }

        /// <summary>
        /// Localizes the precipitation situation.
        /// </summary>
        /// <param name="situation">The situation.</param>
        public static string LocalizePrecipitationSituation(PrecipitationSituation situation)
        {
            // Each member that combines a kind with a strength has its own resource, so the text
            // is not assembled from separate type and intensity labels.
            switch (situation)
            {
                case PrecipitationSituation.Unset: return LocalizationResource.Unset;
                case PrecipitationSituation.FrozenPrecipitationHeavy: return LocalizationResource.FrozenPrecipitationHeavy;
                case PrecipitationSituation.FrozenPrecipitationModerate: return LocalizationResource.FrozenPrecipitationModerate;
                case PrecipitationSituation.FrozenPrecipitationSlight: return LocalizationResource.FrozenPrecipitationSlight;
                case PrecipitationSituation.NoPrecipitation: return LocalizationResource.NoPrecipitation;
                case PrecipitationSituation.Other: return LocalizationResource.Other;
                case PrecipitationSituation.RainHeavy: return LocalizationResource.RainHeavy;
                case PrecipitationSituation.RainModerate: return LocalizationResource.RainModerate;
                case PrecipitationSituation.RainSlight: return LocalizationResource.RainSlight;
                case PrecipitationSituation.SnowHeavy: return LocalizationResource.SnowHeavy;
                case PrecipitationSituation.SnowModerate: return LocalizationResource.SnowModerate;
                case PrecipitationSituation.SnowSlight: return LocalizationResource.SnowSlight;
                case PrecipitationSituation.UnidentifiedHeavy: return LocalizationResource.UnidentifiedHeavy;
                case PrecipitationSituation.UnidentifiedModerate: return LocalizationResource.UnidentifiedModerate;
                case PrecipitationSituation.UnidentifiedSlight: return LocalizationResource.UnidentifiedSlight;
                case PrecipitationSituation.Unknown: return LocalizationResource.Unknown;
                default:
                    {
                        return string.Empty;
                    }
            }
        }

        /// <summary>
        /// Localizes the ESS sensor error.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns>Text describing the ESS sensor error</returns>
        public static string LocalizeEssSensorError(EssSensorError type)
        {
            // Each sensor error maps to the resource with its own name. Unset, Other and None are
            // the shared generic resources.
            switch (type)
            {
                case EssSensorError.Unset: return LocalizationResource.Unset;
                case EssSensorError.Other: return LocalizationResource.Other;
                case EssSensorError.None: return LocalizationResource.None;
                case EssSensorError.NoResponse: return LocalizationResource.NoResponse;
                case EssSensorError.CutCable: return LocalizationResource.CutCable;
                case EssSensorError.ShortCircuit: return LocalizationResource.ShortCircuit;
                case EssSensorError.DirtyLens: return LocalizationResource.DirtyLens;
                default:
                    {
                        return string.Empty;
                    }
            }
        }

        /// <summary>
        /// Localizes the black ice signal.
        /// </summary>
        /// <param name="signal">The signal.</param>
        public static string LocalizeBlackIceSignal(BlackIceSignal signal)
        {
            // Each signal maps to the resource with its own name. Values not listed give an empty
            // string.
            switch (signal)
            {
                case BlackIceSignal.Unset: return LocalizationResource.Unset;
                case BlackIceSignal.Other: return LocalizationResource.Other;
                case BlackIceSignal.NoIce: return LocalizationResource.NoIce;
                case BlackIceSignal.DetectorError: return LocalizationResource.DetectorError;
                case BlackIceSignal.BlackIce: return LocalizationResource.BlackIce;
                default:
                    {
                        return string.Empty;
                    }
            }
        }

        /// <summary>
        /// Localizes the arrow mode.
        /// </summary>
        /// <param name="mode">The mode.</param>
        /// <returns>The String representing the arrow mode</returns>
        public static string LocalizeArrowMode(ArrowModes mode)
        {
            // Each arrow mode maps to a resource named ArrowMode plus the member name. Any other
            // value returns an empty string.
            switch (mode)
            {
                case ArrowModes.Blank: return LocalizationResource.ArrowModeBlank;
                case ArrowModes.Line: return LocalizationResource.ArrowModeLine;
                case ArrowModes.LeftArrow: return LocalizationResource.ArrowModeLeftArrow;
                case ArrowModes.RightArrow: return LocalizationResource.ArrowModeRightArrow;
                case ArrowModes.BidirectionalArrow: return LocalizationResource.ArrowModeBidirectionalArrow;
                case ArrowModes.Beacon: return LocalizationResource.ArrowModeBeacon;
                case ArrowModes.LeftSeqArrow: return LocalizationResource.ArrowModeLeftSeqArrow;
                case ArrowModes.RightSeqArrow: return LocalizationResource.ArrowModeRightSeqArrow;
                case ArrowModes.LeftChevron: return LocalizationResource.ArrowModeLeftChevron;
                case ArrowModes.RightChevron: return LocalizationResource.ArrowModeRightChevron;
                case ArrowModes.Diamond: return LocalizationResource.ArrowModeDiamond;
                default:
                    {
                        return string.Empty;
                    }
            }
        }

        /// <summary>
        /// Localizes slow to travel time.
        /// </summary>
        /// <param name="mode">The mode.</param>
        public static TravelTimeState LocalizeSlowTrafficToTt(string mode)
        {
            // Parses one of the two fixed strings written by LocalizeSlowTrafficToString back into
            // a state. The match is exact and case-sensitive, so "stopped" or "Stopped " gives
            // Unknown. A null string also falls to the default, because a string switch matches
            // null only against a null case.
            switch (mode)
            {
                // The text "Slow - Stopped" maps to Slow, not to Stopped, mirroring the writer
                // below.
                case "Slow - Stopped": return TravelTimeState.Slow;
                case "Stopped": return TravelTimeState.Stopped;
                default:
                    {
                        // Unknown is the catch-all, so it cannot be told apart from an input that
                        // was meant to mean Unknown.
                        return TravelTimeState.Unknown;
                    }
            }
        }

        /// <summary>
        /// Localizes slow to travel time.
        /// </summary>
        /// <param name="mode">The mode.</param>
        public static string LocalizeSlowTrafficToString(TravelTimeState mode)
        {
            // Inverse of LocalizeSlowTrafficToTt. Slow and Stopped round-trip exactly; for
            // example, Slow becomes "Slow - Stopped" and parses back to Slow. Any other state
            // returns an empty string, which parses back as Unknown, so those states do not
            // survive a round trip. The strings are fixed rather than resources, and each must
            // match the parser's case text character for character.
            switch (mode)
            {
                case TravelTimeState.Slow: return "Slow - Stopped";
                case TravelTimeState.Stopped: return "Stopped";
                default:
                    {
                        return String.Empty;
                    }
            }
        }

        /// <summary>
        /// Localizes the route workzone mode.
        /// </summary>
        /// <param name="mode">The mode.</param>
        /// <returns>the LOC resource corresponding to the route workzone mode</returns>
        public static string LocalizeRouteWorkzoneMode(RouteWorkzoneMode mode)
        {
            // Manual is the same resource LocalizeGpsSource uses. Values not listed give an empty
            // string.
            switch (mode)
            {
                case RouteWorkzoneMode.Devices: return LocalizationResource.Devices;
                case RouteWorkzoneMode.Manual: return LocalizationResource.Manual;
                // WZDx is fixed text and does not change with the loaded resources.
                case RouteWorkzoneMode.ExternalWzdx: return "WZDx";
                // An English suffix is appended to the translated Devices text. For example, a
                // Devices text of "Devices" gives "Devices Direct".
                case RouteWorkzoneMode.DevicesDirect: return LocalizationResource.Devices + " Direct";
                default:
                    {
                        return string.Empty;
                    }
            }
        }

        /// <summary>
        /// Localizes the traffic model.
        /// </summary>
        /// <param name="model">The model.</param>
        public static string LocalizeTrafficModel(TrafficModel model)
        {
            // Each model maps to the resource with its own name. Any other value returns an empty
            // string.
            switch (model)
            {
                case TrafficModel.BestGuess: return LocalizationResource.BestGuess;
                case TrafficModel.Optimistic: return LocalizationResource.Optimistic;
                case TrafficModel.Pessimistic: return LocalizationResource.Pessimistic;
                default:
                    {
                        return string.Empty;
                    }
            }
        }

        /// <summary>
        /// Localizes the driving side.
        /// </summary>
        /// <param name="side">The driving side.</param>
        public static string LocalizeDrivingSide(DrivingSide side)
        {
            // Shares the Left and Right resources with LocalizeSideOfTheRoad. An undefined value
            // gives an empty string.
            switch (side)
            {
                case DrivingSide.Right: return LocalizationResource.Right;
                case DrivingSide.Left: return LocalizationResource.Left;
                default:
                    {
                        return string.Empty;
                    }
            }
        }

        /// <summary>
        /// Localizes the periode of day for night off configuration.
        /// </summary>
        /// <param name="periodOfDay">The period of day.</param>
        /// <returns>the LOC resource corresponding to the period of day</returns>
        public static string LocalizePeriodOfDay(PeriodOfDay periodOfDay)
        {
            // Each period maps to a resource named PeriodOfDay_ plus the member name. Any other
            // value returns an empty string.
            switch (periodOfDay)
            {
                case PeriodOfDay.All:  return LocalizationResource.PeriodOfDay_All;
                case PeriodOfDay.Day:  return LocalizationResource.PeriodOfDay_Day;  
                case PeriodOfDay.Night: return LocalizationResource.PeriodOfDay_Night;
                default:
                    {
                        return string.Empty;
                    }
            }
        }
    }
}

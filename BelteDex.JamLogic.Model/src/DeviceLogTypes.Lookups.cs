/*
 * Answers lookups against two static tables: the log types and subtypes each device kind can
 * record, and the default log types each kind shows first. A row is keyed by ContainerType plus an
 * optional byte sub-key, which input devices take from the InputType of their communication
 * setting and other kinds leave null. GetDeviceTypes and GetConverter fill the log-type table
 * through LoadDevicesTypes on first use, while the other readers use the fields as they are.
 * Helpers also turn an enum subtype into an integer and type name for storage or graphs, and turn
 * it back into an enum value.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Text;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Containers;
using BelteDex.Utilities;
using System.Diagnostics;
using BelteDex.JamLogic.Model.Localization;
using BelteDex.JamLogic.Model.CommunicationSettings;
using BelteDex.JamLogic.Model.Converters;

namespace BelteDex.JamLogic.Model
{
    public partial class DeviceLogTypes
    {
        /// <summary>
        /// Rows keyed by device type and communication subtype; GetDeviceTypes and GetConverter
        /// load it on demand, and return null if it is still unset afterwards.
        /// </summary>
        private static ReadOnlyCollection<DeviceLogTypeRow> _devicesTypes;
        /// <summary>
        /// Default view entries: several rows may share one key, one per default log type, and a
        /// null LogSubType stands for every subtype of that log type.
        /// </summary>
        private static ReadOnlyCollection<DefaultDeviceLogTypeRow> _devicesDefaultType;

        /// <summary>
        /// Describes one plottable subtype of a log type; it can only be built and filled inside
        /// this assembly.
        /// </summary>
        public class DeviceLogSubTypes
        {
            internal DeviceLogSubTypes()
            {
                // LocalizationMethod and GraphId are not set here, so they start as null and 0.
                SubType = null;
                EnumType = null;
                YAxis = string.Empty;
                IsSum = false;
                IsCounter = false;
                IsEvent = false;
                Converter = null;
            }

            public object SubType { get; internal set; }

            public System.Type EnumType { get; internal set; }

            public string LocalizationMethod { get; internal set; }

            public string YAxis { get; internal set; }

            public bool IsSum { get; internal set; }

            public bool IsCounter { get; internal set; }

            public bool IsEvent { get; internal set; }

            public int GraphId { get; internal set; }

            public IModelValueConverter Converter { get; internal set; }

        }

        /// <summary>
        /// One row per device type and communication subtype pair, mapping each log type the device
        /// can record to its subtypes.
        /// </summary>
        public class DeviceLogTypeRow
        {
            internal DeviceLogTypeRow(ContainerType deviceType,
                                      byte? communicationSubType,
                                      Dictionary<DeviceLogType, List<DeviceLogSubTypes>> subTypes)
            {
                DeviceType = deviceType;
                CommunicationSubType = communicationSubType;
                SubTypes = subTypes;
            }


            public ContainerType DeviceType { get; private set; }
            public byte? CommunicationSubType { get; private set; }
            public Dictionary<DeviceLogType, List<DeviceLogSubTypes>> SubTypes { get; private set; }
        }

        private class DefaultDeviceLogTypeRow
        {
            internal DefaultDeviceLogTypeRow(ContainerType deviceType, byte? communicationSubType,
                                             DeviceLogType logType, object logSubType = null)
            {
                DeviceType = deviceType;
                CommunicationSubType = communicationSubType;
                LogType = logType;
                LogSubType = logSubType;
            }

            public ContainerType DeviceType { get; private set; }
            public byte? CommunicationSubType { get; private set; }
            public DeviceLogType LogType { get; private set; }
            public object LogSubType { get; private set; }
        }

        /// <summary>
        /// Hands out the table field as it stands, without loading it first, so it may return null.
        /// </summary>
        public static IEnumerable<DeviceLogTypeRow> GetAllLogTypesRows() { return _devicesTypes; }

        /// <summary>
        /// Uses a null sub-key, which matches only rows whose CommunicationSubType is also null.
        /// </summary>
        public static IEnumerable<Pair<DeviceLogType, object>> GetDeviceDefaultType(ContainerType type)
        {
            return(GetDeviceDefaultType(type, null));
        }


        /// <summary>
        /// Nullable Equals treats two nulls as equal but null and a value as different, so a
        /// request for (Input, null) never matches a row stored as (Input, 3). Reads
        /// _devicesDefaultType directly, so it must already be filled.
        /// </summary>
        public static IEnumerable<Pair<DeviceLogType, object>> GetDeviceDefaultType(ContainerType type, byte? communicationSubType)
        {
            return _devicesDefaultType.Where(T => T.DeviceType == type && T.CommunicationSubType.Equals(communicationSubType)).ToList().Select(row => new Pair<DeviceLogType, object>(row.LogType, row.LogSubType)).ToList();
        }

        public static List<DeviceLogSubTypes> GetDeviceLogSubTypes(ContainerType containerType, DeviceLogType logType)
        {
            // This matches on device type alone and takes the first row that holds logType,
            // whatever its CommunicationSubType. First throws if no row of the device type holds it.
            return _devicesTypes.First(row => row.DeviceType == containerType && row.SubTypes.ContainsKey(logType)).SubTypes.Single(pair => pair.Key == logType).Value;
        }

        /// <summary>
        /// Builds "value:TypeFullName" entries joined by ';', e.g. two enum values 3 and 5 of one
        /// type give "3:T;5:T" with T the type's full name.
        /// </summary>
        public static string FormatSubTypesForGraph(IEnumerable list)
        {
            StringBuilder sb = new StringBuilder(256);
            if (list != null)
            {
                foreach (var val in list)
                {
                    // The separator depends only on what is already written, so a null after the
                    // first entry still adds a ';', giving ";;" between its neighbours.
                    if (sb.Length > 0)
                    {
                        sb.Append(';');
                    }

                    if (val != null)
                    {
                        var t = val.GetType();
                        // Convert.ToUInt32 reads the enum's numeric value and throws
                        // OverflowException for a negative one.
                        sb.AppendFormat("{0}:{1}", Convert.ToUInt32(val), t.FullName);
                    }
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Picks the subtypes named by the device's default rows out of the device's full log-type
        /// table. Every default log type must exist in that table, or the indexer throws
        /// KeyNotFoundException.
        /// </summary>
        public static Dictionary<DeviceLogType, List<DeviceLogSubTypes>> GetDefaultDeviceTypesView(ContainerBase device)
        {
            List<Pair<DeviceLogType, object>> defaultTypes;
            switch (device.Type)
            {
                case ContainerType.Input:
                case ContainerType.SegmentInputDevice:
                    // Input kinds look up defaults under their InputType, matching the key
                    // GetDeviceTypes uses for the same device.
                    defaultTypes = GetDeviceDefaultType(device.Type, (byte?)((InputCommunicationSetting)((InputDevice)device).CommunicationSetting).InputType).ToList();
                    break;

                default:
                    defaultTypes = GetDeviceDefaultType(device.Type).ToList();
                    break;
            }

            var deviceTypes = GetDeviceTypes(device);
            var deviceLogTypes = new Dictionary<DeviceLogType, List<DeviceLogSubTypes>>();

            foreach (var defaultType in defaultTypes)
            {
                // A null default subtype means the whole subtype list of that log type is copied
                // in.
                if (defaultType.Second == null)
                {
                    foreach (var subType in deviceTypes[defaultType.First])
                    {
                        if (deviceLogTypes.ContainsKey(defaultType.First))
                        {
                            deviceLogTypes[defaultType.First].Add(subType);
                        }
                        else
                        {
                            deviceLogTypes.Add(defaultType.First, new List<DeviceLogSubTypes> { subType });
                        }
                    }
                    continue;
                }
                // The first specific default for a log type creates the list from every subtype
                // equal to it.
                if (!deviceLogTypes.ContainsKey(defaultType.First))
                {
                    deviceLogTypes.Add(defaultType.First, deviceTypes[defaultType.First].Where(t => defaultType.Second.Equals(t.SubType)).ToList());
                }
                else
                {
                    // Later defaults for the same log type append one match; SingleOrDefault
                    // appends null when none matches and throws when several do.
                    deviceLogTypes[defaultType.First].Add(deviceTypes[defaultType.First].SingleOrDefault(t => defaultType.Second.Equals(t.SubType)));
                }

            }
            return deviceLogTypes;
        }

        /// <summary>
        /// Same dispatch as the ContainerBase overload, for callers that hold only a type and its
        /// setting; the setting must be an InputCommunicationSetting for input kinds.
        /// </summary>
        public static Dictionary<DeviceLogType, List<DeviceLogSubTypes>> GetDeviceTypes(ContainerType type, CommunicationSetting communicationSetting)
        {
            switch (type)
            {
                case ContainerType.Input:
                case ContainerType.SegmentInputDevice:
                    return GetDeviceTypes(type, (byte?)((InputCommunicationSetting)communicationSetting).InputType);
                default:
                    return GetDeviceTypes(type);
            }
        }

        public static Dictionary<DeviceLogType, List<DeviceLogSubTypes>> GetDeviceTypes(ContainerBase device)
        {
            switch (device.Type)
            {
                case ContainerType.Input:
                    return GetDeviceTypes(device.Type, (byte?)((InputCommunicationSetting)((InputDevice)device).CommunicationSetting).InputType);
                case ContainerType.SegmentInputDevice:
                    return GetDeviceTypes(device.Type, (byte?)((InputCommunicationSetting)((SegmentInputDevice)device).CommunicationSetting).InputType);
                default:
                    return GetDeviceTypes(device.Type);
            }
        }

        /// <summary>
        /// Merges several devices' tables, keeping the first device's list for each log type. The
        /// lists are the ones held in the table rows, not copies, so changing them changes later
        /// lookups.
        /// </summary>
        public static Dictionary<DeviceLogType, List<DeviceLogSubTypes>> GetDeviceTypeList(IEnumerable<Pair<ContainerType, CommunicationSetting>> deviceList)
        {
            var result = new Dictionary<DeviceLogType, List<DeviceLogSubTypes>>();
            // The Where runs lazily while result is being filled, so it sees log types added by
            // earlier devices and skips them; a device with no matching row yields null and makes
            // SelectMany throw.
            foreach (var deviceLogType in deviceList.Select(device => GetDeviceTypes(device.First, device.Second)).SelectMany(deviceLogTypes => deviceLogTypes.Where(deviceLogType => !result.ContainsKey(deviceLogType.Key))))
            {
                result.Add(deviceLogType.Key, deviceLogType.Value);
            }

            return result;
        }

        /// <summary>
        /// Same merge as above, starting from device objects; a log type already taken by an
        /// earlier device is skipped.
        /// </summary>
        public static Dictionary<DeviceLogType, List<DeviceLogSubTypes>> GetDeviceTypeList(IEnumerable<ContainerBase> deviceList)
        {
            var result = new Dictionary<DeviceLogType, List<DeviceLogSubTypes>>();
            foreach (var deviceLogType in deviceList.Select(GetDeviceTypes).SelectMany(deviceLogTypes => deviceLogTypes.Where(deviceLogType => !result.ContainsKey(deviceLogType.Key))))
            {
                result.Add(deviceLogType.Key, deviceLogType.Value);
            }

            return result;
        }

        /// <summary>
        /// Returns the row's own dictionary, or null when no row matches the pair.
        /// </summary>
        public static Dictionary<DeviceLogType, List<DeviceLogSubTypes>> GetDeviceTypes(ContainerType type, byte? communicationSubType = null)
        {
            Dictionary<DeviceLogType, List<DeviceLogSubTypes>> deviceTypes = null;
            if (_devicesTypes == null) { LoadDevicesTypes(); }

            if (_devicesTypes == null) { return null; }

            // SingleOrDefault throws if two rows share the same device type and communication
            // subtype.
            DeviceLogTypeRow row = _devicesTypes.SingleOrDefault(T => T.DeviceType == type && T.CommunicationSubType.Equals(communicationSubType));
            if (row != null) { deviceTypes = row.SubTypes; }         
   
            return deviceTypes;
        }

        /// <summary>
        /// Returns the Converter of the last subtype listed for logType, which may be null; it
        /// throws KeyNotFoundException if the matching row lacks logType.
        /// </summary>
        public static IModelValueConverter GetConverter(ContainerType type, byte? communicationSubType, DeviceLogType logType)
        {
            IModelValueConverter converter = null;
            if (_devicesTypes == null) { LoadDevicesTypes(); }

            if (_devicesTypes == null) { return null; }

            DeviceLogTypeRow row = _devicesTypes.SingleOrDefault(T => T.DeviceType == type && T.CommunicationSubType.Equals(communicationSubType));
            if (row != null)
            {
                foreach (var log in row.SubTypes[logType])
                {
                    converter = log.Converter;
                }
            }

            return converter;
        }

        /// <summary>
        /// Reverses SerializeSubType: the pair (2, FullName of an enum) gives back that enum's
        /// value 2. Only enum types from the assembly holding RadarLogType resolve; an unknown name
        /// gives null.
        /// </summary>
        public static object GetSubType(int? subTypeValue, string type)
        {
            if (!subTypeValue.HasValue || string.IsNullOrEmpty(type))
            {
                return null;
            }

            // Appending the assembly name forms an assembly-qualified name, which Type.GetType
            // needs to find a type outside the calling assembly.
            type = type + ", " + typeof(RadarLogType).Assembly.GetName().Name;
            Type subType = Type.GetType(type);
            // Enum.ToObject throws ArgumentException if the resolved type is not an enum.
            return !(subType != null) ? null : Enum.ToObject(subType, subTypeValue.Value);
        }

        /// <summary>
        /// Produces the stored form (numeric value, type full name); null gives (null, empty
        /// string).
        /// </summary>
        public static Pair<int?, string> SerializeSubType(object value)
        {
            Pair<int?, string> result = new Pair<int?, string>(null, string.Empty);
            if (value == null)
            {
                return result;
            }
            // Unboxing to int works only for enums whose underlying type is int; any other boxed
            // type throws InvalidCastException.
            result.First = (int)value;
            Type type = value.GetType();
            result.Second = type.FullName;
            return result;
        }

        /// <summary>
        /// Parses a subtype name into the enum type that belongs to logType. Enum.TryParse also
        /// accepts numeric strings, including values the enum does not define, and matches names
        /// case-sensitively. Log types not listed here give null.
        /// </summary>
        public static object GetSubTypeFromString(DeviceLogType logType, string subType)
        {
            switch (logType)
            {
                case DeviceLogType.Distance:
                    DistanceLogType dlt;
                    if (!Enum.TryParse(subType, out dlt)) { return null; }
                    return dlt;
                case DeviceLogType.Direction:
                    DirectionLogType dilt;
                    if (!Enum.TryParse(subType, out dilt)) { return null; }
                    return dilt;
                case DeviceLogType.Measurement:
                    MeasurementLogType malt;
                    if (!Enum.TryParse(subType, out malt)) { return null; }
                    return malt;
                case DeviceLogType.Percentage:
                    PercentageLogType plt;
                    if (!Enum.TryParse(subType, out plt)) { return null; }
                    return plt;
                case DeviceLogType.Speed:
                    SpeedLogType slt;
                    if (!Enum.TryParse(subType, out slt)) { return null; }
                    return slt;
                case DeviceLogType.EventLog:
                    EventLogLogType ellt;
                    if (!Enum.TryParse(subType, out ellt)) { return null; }
                    return ellt;
                case DeviceLogType.Temperature:
                    TemperatureLogType tlt;
                    if (!Enum.TryParse(subType, out tlt)) { return null; }
                    return tlt;
                case DeviceLogType.Illumination:
                    IlluminationLogType illlt;
                    if (!Enum.TryParse(subType, out illlt)) { return null; }
                    return illlt;
                // Radar and Lane log types share RadarLogType subtypes.
                case DeviceLogType.Radar:
                case DeviceLogType.Lane:
                    RadarLogType rlt;
                    if (!Enum.TryParse(subType, out rlt)) { return null; }
                    return rlt;
                case DeviceLogType.DownstreamRadar:
                    DownstreamRadarLogType drlt;
                    if (!Enum.TryParse(subType, out drlt)) { return null; }
                    return drlt;
                case DeviceLogType.SignalStrength:
                    SignalStrengthLogType sslt;
                    if (!Enum.TryParse(subType, out sslt)) { return null; }
                    return sslt;
                case DeviceLogType.Workflow:
                    WorkflowLogType wlt;
                    if (!Enum.TryParse(subType, out wlt)) { return null; }
                    return wlt;
                case DeviceLogType.EssSensorError:
                    EssSensorErrorType esslt;
                    if (!Enum.TryParse(subType, out esslt)) { return null; }
                    return esslt;
                case DeviceLogType.GpsComplement:
                    GpsLogType glt;
                    if (!Enum.TryParse(subType, out glt)) { return null; }
                    return glt;
                // Current and Voltage try VoltageLogType first, so a name present in both enums
                // resolves as VoltageLogType.
                case DeviceLogType.Current:
                case DeviceLogType.Voltage:
                    {
                        VoltageLogType vlt;
                        PowerTypeLogType pltt;
                        if (Enum.TryParse(subType, out vlt)) { return vlt; }
                        if (!Enum.TryParse(subType, out pltt)) { return null; }
                        return pltt;
                    }
            }

            return null;
        }
    }
}

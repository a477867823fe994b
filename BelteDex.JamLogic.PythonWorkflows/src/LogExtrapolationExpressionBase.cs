/*
 * Gives expression scripts access to device logs, device metadata and shared variables, drawing on
 * an optional IDeviceLogProvider. Each device lookup forwards to the provider, or returns an empty
 * or default value when none was given. Log reads go through GetLastLogValue and GetLastLogValues.
 * These consult a per-instance cache keyed by device, log type, log id, sub type and row count
 * before asking the provider, and they store only non-empty results. GetFilteredSpeed and
 * GetWorstConsecutiveValueFromGroups read rows through the Log indexer, a LogExtrapolationList
 * created lazily around this instance, and reduce them to filtered speeds or group indexes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BelteDex.JamLogic.Model;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Containers;
using BelteDex.JamLogic.Model.Utilities.Methods.LogExtrapolationMethods;

namespace BelteDex.JamLogic.PythonWorkflows
{
    public class LogExtrapolationExpressionBase : ILogExtrapolation
    {
        /// <summary>
        /// Null is allowed; every provider-backed member checks it and falls back instead of
        /// calling through.
        /// </summary>
        private readonly IDeviceLogProvider _deviceLogProvider;
        /// <summary>
        /// Per-instance variable store, but guarded by the static LockVariables, so one lock
        /// serialises variable access across all instances.
        /// </summary>
        protected IDictionary<string, object> VariablesContainer;
        /// <summary>
        /// When true, a log lookup that finds no value throws a NullReferenceException from
        /// ThrowNullException instead of returning an empty row or null.
        /// </summary>
        private readonly bool _doThrow;

        #region Variables and Init

        private static readonly object LockVariables = new object();

        /// <summary>
        /// No provider and doThrow true, so device lookups give defaults, and a GetLastLogValues
        /// call with its doThrow left true finds no rows and throws.
        /// </summary>
        public LogExtrapolationExpressionBase()
            : this(null, null, true)
        {
        }

        public LogExtrapolationExpressionBase(IDeviceLogProvider provider)
            : this(provider, null, true)
        {
        }

        private LogExtrapolationList _log;
        /// <summary>
        /// Entries are only ever added, never removed, so a cached result stays for the life of
        /// this instance.
        /// </summary>
        private readonly List<CachedLastLog> _cache = new List<CachedLastLog>();
        /// <summary>
        /// Static, so cache access is serialised across all instances although each instance has
        /// its own _cache.
        /// </summary>
        private static readonly object LockCache = new object();

        private class CachedLastLog
        {
            public int DeviceId;
            public DeviceLogType LogType;
            public int? LogId;
            public object SubTypeValue;
            /// <summary>
            /// Requested row count; it is part of the key, so reads of 1 and of 5 rows for the same
            /// log are cached apart.
            /// </summary>
            public int Nbr;
            public List<LogExtrapolationRow> Rows = new List<LogExtrapolationRow>();
        }

        public LogExtrapolationExpressionBase(IDeviceLogProvider provider, IDictionary<string, object> variablesContainer, bool doThrow)
        {
            _doThrow = doThrow;
            _deviceLogProvider = provider;
            // A given dictionary is used as is, not copied, so variables set here are seen by
            // whoever else holds that dictionary.
            VariablesContainer = variablesContainer ?? new Dictionary<string, object>();
        }

        #endregion

        #region Protected Properties/Methods

        /// <summary>
        /// Gets the extrapolation.
        /// </summary>
        /// <value>The extrapolation.</value>
        public LogExtrapolationList Log
        {
            // Created on first read around this instance; a value assigned through the setter
            // replaces it, and GetWorstConsecutiveValueFromGroups checks the runtime type of
            // whatever is held here.
            get { return _log ?? (_log = new LogExtrapolationList(this)); }
            set { _log = value; }
        }

        public virtual string GetDeviceName(int deviceId)
        {
            // Each device lookup below follows this pattern: no provider means an empty or default
            // result rather than an exception.
            if (_deviceLogProvider == null)
                return string.Empty;

            return _deviceLogProvider.GetDeviceName(deviceId);
        }

        public virtual LaneDirection GetDeviceUpstreamDirection(int deviceId)
        {
            if (_deviceLogProvider == null)
                return LaneDirection.Unset;

            return _deviceLogProvider.GetDeviceUpstreamDirection(deviceId);
        }

        public virtual DeviceInfo GetDeviceInfo(int deviceId)
        {
            // Only the string fields and Devices are filled, so callers can read them without null
            // checks; numbers and enums keep their defaults.
            if (_deviceLogProvider == null)
                return new DeviceInfo()
                {
                    Description = string.Empty,
                    Landmark = string.Empty,
                    Name = string.Empty,
                    Devices = new List<string>(),
                    Road = string.Empty
                };

            return _deviceLogProvider.GetDeviceInfo(deviceId);
        }

        public virtual string GetDeviceDescription(int deviceId)
        {
            if (_deviceLogProvider == null)
                return string.Empty;

            return _deviceLogProvider.GetDeviceDescription(deviceId);
        }

        public virtual string GetDefaultMessageScript(int deviceId)
        {
            if (_deviceLogProvider == null)
                return string.Empty;

            return _deviceLogProvider.GetDefaultMessageScript(deviceId);
        }

        /// <summary>
        /// Returns null without a provider, which GetFilteredSpeed treats like a container that is
        /// not an RtmsDevice.
        /// </summary>
        public virtual ContainerBase GetContainer(int containerId)
        {
            if (_deviceLogProvider == null)
                return null;
            return _deviceLogProvider.GetContainer(containerId);
        }

        public virtual TravelTimeState SimulateCongestionLevel(int deviceId, SandBox sb, TravelTimeState? initState = null)
        {
            throw new NotImplementedException("Use for simulation purpose only!");
        }

        /// <summary>
        /// Returns null both for a missing name and for a name stored with a null value.
        /// </summary>
        public object GetVariable(string name)
        {
            lock (LockVariables)
            {
                if (VariablesContainer.ContainsKey(name))
                    return VariablesContainer[name];
            }

            return null;
        }

        /// <summary>
        /// Adds or overwrites, so setting an existing name never hits the duplicate-key throw of
        /// Dictionary.Add.
        /// </summary>
        public virtual void SetVariable(string name, object value)
        {
            lock (LockVariables)
            {
                if (VariablesContainer.ContainsKey(name))
                    VariablesContainer[name] = value;
                else
                    VariablesContainer.Add(name, value);
            }
        }

        /// <summary>
        /// Deleting a name that is not present does nothing.
        /// </summary>
        public virtual void DeleteVariable(string name)
        {
            lock (LockVariables)
            {
                if (VariablesContainer.ContainsKey(name))
                    VariablesContainer.Remove(name);
            }
        }

        private void SetCache(int deviceId, DeviceLogType logType, int? logId, object subTypeValue, int nbr, LogExtrapolationRow row)
        {
            var rows = new List<LogExtrapolationRow> { row };
            SetCache(deviceId, logType, logId, subTypeValue, nbr, rows);
        }

        private void SetCache(int deviceId, DeviceLogType logType, int? logId, object subTypeValue, int nbr, List<LogExtrapolationRow> rows)
        {
            lock (LockCache)
            {
                // The check and the add run under one lock so no key gets two entries, which keeps
                // the SingleOrDefault lookup from throwing; an existing entry is kept and the new
                // rows are dropped.
                if (FindValueInCacheInternal(deviceId, logType, logId, subTypeValue, nbr) == null)
                {
                    _cache.Add(new CachedLastLog { DeviceId = deviceId, LogType = logType, LogId = logId, SubTypeValue = subTypeValue, Nbr = nbr, Rows = rows });
                }
            }
        }

        private List<LogExtrapolationRow> FindValueInCache(int deviceId, DeviceLogType logType, int? logId, object subTypeValue, int nbr)
        {
            List<LogExtrapolationRow> row;
            lock (LockCache)
            {
                row = FindValueInCacheInternal(deviceId, logType, logId, subTypeValue, nbr);
            }
            return row;
        }

        private List<LogExtrapolationRow> FindValueInCacheInternal(int deviceId, DeviceLogType logType, int? logId, object subTypeValue, int nbr)
        {
            // A null sub type matches only null entries; otherwise Equals is used because == on
            // object compares references, so two separately boxed values of 3 would never match.
            var log = subTypeValue == null
                ? _cache.SingleOrDefault(T => T.DeviceId == deviceId && T.LogType == logType && T.SubTypeValue == null && T.LogId == logId && T.Nbr == nbr)
                : _cache.SingleOrDefault(T => T.DeviceId == deviceId && T.LogType == logType && subTypeValue.Equals(T.SubTypeValue) && T.LogId == logId && T.Nbr == nbr);

            if (log == null)
                return null;
            return log.Rows;
        }

        /// <summary>
        /// Gets the last log value.
        /// </summary>
        /// <param name="deviceId">The device ID.</param>
        /// <param name="logType">Type of the log.</param>
        /// <param name="logId">The log ID.</param>
        /// <param name="subTypeValue">The sub type value.</param>
        internal LogExtrapolationRow GetLastLogValue(int deviceId, DeviceLogType logType, int? logId, object subTypeValue)
        {
            // Shares its key with GetLastLogValues for nbr 1, whose cached list then supplies row
            // 0 here.
            var row = FindValueInCache(deviceId, logType, logId, subTypeValue, 1);
            if (row != null)
                return row[0];

            LogExtrapolationRow retVal = null;
            if (_deviceLogProvider != null)
            {
                var log = _deviceLogProvider.GetLastLogValue(deviceId, logType, logId, subTypeValue);
                if (log != null)
                    retVal = new LogExtrapolationRow(log.DateTime, log.Values);
            }
            // With no provider or no log the result is a blank row, so callers get an object
            // rather than null when throwing is off.
            if (retVal == null)
                retVal = new LogExtrapolationRow();
            // A row without a value is not cached, so the next call asks the provider again.
            if (retVal.Value == null)
            {
                if (_doThrow)
                    ThrowNullException(deviceId, logType, logId, subTypeValue);
            }
            else
            {
                SetCache(deviceId, logType, logId, subTypeValue, 1, retVal);
            }
            return retVal;
        }

        /// <summary>
        /// Gets the last log values.
        /// </summary>
        /// <param name="deviceId">The device ID.</param>
        /// <param name="logType">Type of the log.</param>
        /// <param name="logId">The log ID.</param>
        /// <param name="subTypeValue">The sub type value.</param>
        /// <param name="nbr">The NBR.</param>
        /// <param name="doThrow">False gives null for no rows even when the instance throws.</param>
        internal List<LogExtrapolationRow> GetLastLogValues(int deviceId, DeviceLogType logType, int? logId, object subTypeValue, int nbr, bool doThrow = true)
        {
            // The cached list itself is returned, so callers must not change it;
            // GetWorstConsecutiveValueFromGroups copies before trimming for this reason.
            var rows = FindValueInCache(deviceId, logType, logId, subTypeValue, nbr);
            if (rows != null)
                return rows;
            var retVal = new List<LogExtrapolationRow>();
            if (_deviceLogProvider != null)
            {
                var logRows = _deviceLogProvider.GetLastLogValues(deviceId, logType, logId, subTypeValue, nbr);
                // Rows with a null value are dropped, so a provider returning only such rows
                // counts as returning no rows.
                if (logRows != null)
                    retVal.AddRange(from row in logRows where row.Value != null select new LogExtrapolationRow(row.DateTime, row.Values));
            }
            if (retVal.Count == 0)
            {
                // Both the instance flag and the argument must be true to throw; otherwise the
                // caller gets null, not an empty list.
                if (_doThrow && doThrow)
                    ThrowNullException(deviceId, logType, logId, subTypeValue);
                else retVal = null;
            }
            else
            {
                SetCache(deviceId, logType, logId, subTypeValue, nbr, retVal);
            }
            return retVal;
        }

        /// <summary>
        /// Gets the filtered speed.
        /// </summary>
        /// <param name="deviceId">The device ID.</param>
        /// <param name="minCarCount">The min car count.</param>
        /// <param name="minOccupancy">The min occupancy.</param>
        /// <param name="nbr">The nbr.</param>
        /// <param name="ageMax">The age max.</param>
        /// <param name="upstream">if set to <c>true</c> [upstream].</param>
        public virtual IList<LogExtrapolationRow> GetFilteredSpeed(int deviceId, int minCarCount, int minOccupancy, int nbr,
            int ageMax, bool upstream)
        {
            // We want the filter to be able to process up to ageMax log, but
            // the result should return only up to nbr log
            var nbrLogs = Math.Max(nbr, ageMax);
            // Get the device container
            var container = GetContainer(deviceId) as RtmsDevice;
            // Example: nbr 3 and ageMax 10 fetch 10 rows per series, filter by age, then keep the
            // newest 3 timestamps. Only RtmsDevice containers take this per-lane path; any other
            // or missing container falls to the block below.
            if (container != null)
            {
                var lanes = upstream ? container.UpstreamLanes : container.DownstreamLanes;
                // From Configuration - Lane Filter as Int, convert to a list of all "1" bits
                var lanesDefinition = GetLanesDefinition(lanes);
                // Collects passing speed rows from all lanes; the return below groups them by
                // timestamp, keeps the newest nbr timestamps and picks the lowest speed in each,
                // e.g. lane 0 at 50 and lane 2 at 30 for one timestamp yield the lane 2 row, while
                // ties keep the row read first.
                var badLogRow = new List<LogExtrapolationRow>();
                // For each lanes definition.
                foreach (var lane in lanesDefinition)
                {
                    // If values less than a valid value is found then skip this bad value.
                    var logsSpeed = Log[deviceId, nbrLogs, DeviceLogType.Lane, lane, RadarLogType.Speed];
                    var logsOccupancy = Log[deviceId, nbrLogs, DeviceLogType.Lane, lane, RadarLogType.Occupancy];
                    var logsCarCount = Log[deviceId, nbrLogs, DeviceLogType.Lane, lane, RadarLogType.VehiclesCount];
                    // A lane lacking any of the three series contributes nothing.
                    if (logsSpeed != null && logsOccupancy != null && logsCarCount != null)
                    {
                        // Both filters are strict (value above the minimum, age below ageMax);
                        // speed rows are not age-checked themselves but pass only when their
                        // timestamp appears among these.
                        var validOccupancies = (from t in logsOccupancy
                                .Where(t => t.Age.TotalMinutes < ageMax && Convert.ToDouble(t.Value) > minOccupancy)
                                                select t.TimeStamp);

                        var validVehicleCount = (from t in logsCarCount
                                    .Where(t => t.Age.TotalMinutes < ageMax && Convert.ToDouble(t.Value) > minCarCount)
                                                    select t.TimeStamp);
                        // A speed row passes only when occupancy and vehicle count at the same
                        // timestamp both passed.
                        badLogRow.AddRange(logsSpeed.Where(t =>
                            validOccupancies.Contains(t.TimeStamp) && validVehicleCount.Contains(t.TimeStamp)));
                    }
                }
                // Select min speed by timestamp for each value found.
                return badLogRow.GroupBy(t => t.TimeStamp).OrderByDescending(t => t.Key).Take(nbr).Select(t =>
                    t.Aggregate((curMin, x) => Convert.ToDouble(x.Value) < Convert.ToDouble(curMin.Value) ? x : curMin)
                ).ToList();
            }
            // Pre 2 lanes container filtering.
            {
                // This block has no occupancy filter and no per-timestamp minimum, only one speed
                // series for the chosen side.
                var type = upstream ? DeviceLogType.Radar : DeviceLogType.DownstreamRadar;
                var logsSpeed = Log[deviceId, nbrLogs, type, null, RadarLogType.Speed];
                var logsCarCount = Log[deviceId, nbrLogs, type, null, RadarLogType.VehiclesCount];
                // Missing speed or count logs give an empty list, not null.
                if (logsSpeed == null || logsCarCount == null)
                    return new List<LogExtrapolationRow>();

                var validVehicleCount = (from t in logsCarCount
                            .Where(t => t.Age.TotalMinutes < ageMax && Convert.ToDouble(t.Value) > minCarCount)
                                          select t.TimeStamp);
                // Newest timestamps first, then the first nbr are kept.
                return logsSpeed.Where(t =>
                    validVehicleCount.Contains(t.TimeStamp)).OrderByDescending(t => t.TimeStamp).Take(nbr).ToList();
            }
        }

        /// <summary>
        /// Lanes the definition contains a "1" bit for all good bits.
        /// </summary>
        /// <param name="lanesConfig">The lanes config.</param>
        /// <returns>Return a list of index in reverse compared to the config value.</returns>
        private static IEnumerable<int> GetLanesDefinition(int? lanesConfig)
        {
            var result = new List<int>();
            var currentLane = 0;
            // A null or negative config makes the comparison false, so no lanes. Example: 5
            // (binary 101) yields lanes 0 and 2, lowest bit first.
            while (lanesConfig > 0)
            {
                // Put together all "1" bit.
                if ((lanesConfig & 1) == 1)
                    result.Add(currentLane);
                // Always remove the LSB
                lanesConfig = lanesConfig >> 1;
                currentLane++;
            }
            return result;
        }

        /// <summary>
        /// Gets the worst(red) consecutive value from groups.
        /// </summary>
        /// <param name="deviceId">The device ID.</param>
        /// <param name="logType">Type of the log.</param>
        /// <param name="subType">The sub type.</param>
        /// <param name="nbLogsSimilar">The nb logs similar.</param>
        /// <param name="nbLogsToCheck">The nb logs to check.</param>
        /// <param name="valuesToGroup">The values to group.</param>
        /// <exception cref="System.InvalidOperationException"></exception>
        public IList<int> GetWorstConsecutiveValueFromGroups(int deviceId, DeviceLogType logType, object subType, int nbLogsSimilar, int nbLogsToCheck, List<List<object>> valuesToGroup)
        {
            var ret = new List<int>();
            // This runs before the empty-input check, so bad counts throw even when no groups are
            // given.
            if (nbLogsSimilar > nbLogsToCheck)
                throw new InvalidOperationException("nbLogsSimilar > nbLogsToCheck");
            // No value supplied, return empty list
            if (!valuesToGroup.Any() || !valuesToGroup[0].Any())
                return ret;
            var index = 0;
            // Reads sub-log index 0, 1, 2 and so on until the log has no rows for an index (null
            // or empty); each index adds one entry. After index 0 the default log list is read
            // without doThrow, since an index with no rows ends the scan rather than failing it.
            var lastRow = Log[deviceId, nbLogsToCheck, logType, index, subType];
            while (lastRow != null && lastRow.Count > 0)
            {
                var best = -1;
                // An index with fewer rows than nbLogsSimilar still adds -1, keeping the result
                // aligned with sub-log indexes.
                if (lastRow.Count >= nbLogsSimilar)
                {
                    // The last row is the value under test; the remaining rows must agree with its
                    // group.
                    var recentLog = lastRow.Last();
                    // A copy without the last row, so the cached rows stay whole.
                    lastRow = lastRow.GetRange(0, lastRow.Count - 1);
                    List<object> group = null;
                    // Log values are converted to the type of the first group's first value,
                    // because List<object>.Contains uses Equals and a boxed double 2.0 would not
                    // equal a boxed int 2.
                    var type = valuesToGroup.First().First().GetType();
                    if (type.IsEnum)
                    {
                        // Enum values are parsed from their string form, so a value stored as a
                        // name or as a number both parse; when a value sits in several groups, the
                        // first such group is used.
                        group = valuesToGroup.FirstOrDefault(t => t.Contains(Enum.Parse(type, recentLog.Value.ToString())));
                        if (group != null && lastRow.Count(t => group.Contains(Enum.Parse(type, t.Value.ToString()))) >= nbLogsSimilar - 1)
                            best = valuesToGroup.IndexOf(group);
                    }
                    else
                    {
                        group = valuesToGroup.FirstOrDefault(t => t.Contains(Convert.ChangeType(recentLog.Value, type)));
                        // Example: groups [[1,2],[3]], nbLogsSimilar 3, rows 2,1,5,2: the last 2
                        // is in group 0, and 2 and 1 of the remaining three are too, meeting the 2
                        // needed, so 0 is added.
                        if (group != null && lastRow.Count(t => group.Contains(Convert.ChangeType(t.Value, type))) >= nbLogsSimilar - 1)
                            best = valuesToGroup.IndexOf(group);
                    }
                }
                ret.Add(best);
                index++;
                // Checks the exact type, so a subclass assigned to Log is read through its own
                // indexer rather than through GetLastLogValues.
                lastRow = Log.GetType() == typeof(LogExtrapolationList)
                    ? GetLastLogValues(deviceId, logType, index, subType, nbLogsToCheck, false)
                    : Log[deviceId, nbLogsToCheck, logType, index, subType];
            }
            return ret;
        }

        private static void ThrowNullException(int deviceId, DeviceLogType logType, int? logId, object subTypeValue)
        {
            // The message lists the four lookup keys, naming which log had no value.
            throw new NullReferenceException(string.Format("DeviceID:{0}, LogType:{1}, LogID:{2}, SubTypeValue:{3}",
                deviceId, logType, logId, subTypeValue));
        }
        #endregion
    }
}

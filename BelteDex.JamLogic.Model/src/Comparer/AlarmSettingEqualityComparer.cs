/*
 * Hashes alarm settings by their kind, delay and mailing list plus the fields specific to each
 * kind. GetHashCode tests obj.Type against seven alarm kinds in turn, casts to the matching
 * subclass and hashes an anonymous object, whose hash depends on the values of its members. Any
 * other kind hashes only the three common fields. Each cast relies on Type matching the runtime
 * class, and a mismatch throws InvalidCastException.
 */
using System.Collections.Generic;

using BelteDex.JamLogic.Model.AlarmSettings;

namespace BelteDex.JamLogic.Model.Comparer
{
    public partial class AlarmSettingEqualityComparer
        : IEqualityComparer<AlarmSetting>
    {
        #region Implementation of IEqualityComparer<in AlarmSetting>
        /// <summary>
        /// A null obj throws NullReferenceException on the first Type read.
        /// </summary>
        public int GetHashCode(AlarmSetting obj)
        {
            if (obj.Type == Constants.AlarmType.GeoFence)
                return new
                {
                    obj.Type
                     , obj.DelayInMinutes
                     , obj.MailingListId
                     , ((GeoFenceAlarmSetting)obj).Tolerance
                }.GetHashCode();

            if (obj.Type == Constants.AlarmType.LowBattery)
                return new
                {
                    obj.Type
                     , obj.DelayInMinutes
                     , obj.MailingListId
                     , ((LowBatteryAlarmSetting)obj).Threshold
                }.GetHashCode();

            if (obj.Type == Constants.AlarmType.Temperature)
                return new
                {
                    obj.Type
                     , obj.DelayInMinutes
                     , obj.MailingListId
                     , ((TemperatureAlarmSetting)obj).ThresholdLow
                     , ((TemperatureAlarmSetting)obj).ThresholdHigh
                }.GetHashCode();

            // Only the metre value of the threshold is hashed, so two thresholds with equal Metres
            // hash alike whatever else they hold.
            if (obj.Type == Constants.AlarmType.RouteLength)
                return new
                {
                    obj.Type
                     , obj.DelayInMinutes
                     , obj.MailingListId
                     , ((RouteLengthChangedAlarmSetting)obj).Threshold.Metres
                }.GetHashCode();

            if (obj.Type == Constants.AlarmType.NoSpeed)
                return new
                {
                    obj.Type
                     , obj.DelayInMinutes
                     , obj.MailingListId
                     , ((NoSpeedAlarmSetting)obj).Options
                }.GetHashCode();

            // Slow-traffic alarms hash five extra fields, so settings differing only in one of
            // them, e.g. IsDownstream, usually get different hashes.
            if (obj.Type == Constants.AlarmType.SlowTraffic)
                return new
                {
                    obj.Type
                     , obj.DelayInMinutes
                     , obj.MailingListId
                     , ((SlowTrafficAlarmSetting)obj).Options
                     , ((SlowTrafficAlarmSetting)obj).SlowTrafficState
                     , ((SlowTrafficAlarmSetting)obj).IsDownstream
                     , ((SlowTrafficAlarmSetting)obj).InfiniteTime
                     , ((SlowTrafficAlarmSetting)obj).SlowTime
                }.GetHashCode();

            if (obj.Type == Constants.AlarmType.WorkerPresence)
                return new
                {
                    obj.Type
                     , obj.DelayInMinutes
                     , obj.MailingListId
                     , ((WorkerPresenceAlarmSetting)obj).Options
                }.GetHashCode();

            // This fallback lists MailingListId before DelayInMinutes, the reverse of the branches
            // above. Member order feeds the anonymous-type hash, but each kind reaches exactly one
            // branch, so a given kind always hashes the same way.
            return new
            {
                obj.Type
                 , obj.MailingListId
                 , obj.DelayInMinutes
            }.GetHashCode();
        }

        #endregion
    }
}

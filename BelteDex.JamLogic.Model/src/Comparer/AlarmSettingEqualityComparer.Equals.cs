/*
 * Decides whether two alarm settings are equal in three steps: reference identity and null first,
 * then the fields every setting has, then the fields of the concrete subclass that its Type names.
 */
using BelteDex.JamLogic.Model.AlarmSettings;

namespace BelteDex.JamLogic.Model.Comparer
{
    public partial class AlarmSettingEqualityComparer
    {
        /// <summary>
        /// Two settings are equal when they have the same type, delay and mailing list and, for
        /// the alarm types GetHashCode knows, the same thresholds and options. These are exactly
        /// the fields GetHashCode hashes, so equal settings hash alike.
        /// </summary>
        public bool Equals(AlarmSetting x, AlarmSetting y)
        {
            // This also covers both being null.
            if (ReferenceEquals(x, y))
                return true;
            // Exactly one of the two is null here.
            if (x is null || y is null)
                return false;
            if (x.Type != y.Type || x.DelayInMinutes != y.DelayInMinutes || x.MailingListId != y.MailingListId)
                return false;

            // Type already matches for both, so both are cast to the same subclass. A setting
            // whose class does not match its Type makes the cast throw InvalidCastException.
            switch (x.Type)
            {
                case Constants.AlarmType.GeoFence:
                    return ((GeoFenceAlarmSetting)x).Tolerance == ((GeoFenceAlarmSetting)y).Tolerance;
                case Constants.AlarmType.LowBattery:
                    return ((LowBatteryAlarmSetting)x).Threshold == ((LowBatteryAlarmSetting)y).Threshold;
                case Constants.AlarmType.Temperature:
                    return Equals(((TemperatureAlarmSetting)x).ThresholdLow, ((TemperatureAlarmSetting)y).ThresholdLow)
                           && Equals(((TemperatureAlarmSetting)x).ThresholdHigh, ((TemperatureAlarmSetting)y).ThresholdHigh);
                case Constants.AlarmType.RouteLength:
                    // Only the stored metre values are compared, so a threshold entered as 1 km
                    // matches one entered as 1000 m.
                    return Equals(((RouteLengthChangedAlarmSetting)x).Threshold.Metres, ((RouteLengthChangedAlarmSetting)y).Threshold.Metres);
                case Constants.AlarmType.NoSpeed:
                    return Equals(((NoSpeedAlarmSetting)x).Options, ((NoSpeedAlarmSetting)y).Options);
                case Constants.AlarmType.SlowTraffic:
                    var slowX = (SlowTrafficAlarmSetting)x;
                    var slowY = (SlowTrafficAlarmSetting)y;
                    // All five slow-traffic fields must match.
                    return Equals(slowX.Options, slowY.Options)
                           && Equals(slowX.SlowTrafficState, slowY.SlowTrafficState)
                           && slowX.IsDownstream == slowY.IsDownstream
                           && Equals(slowX.InfiniteTime, slowY.InfiniteTime)
                           && Equals(slowX.SlowTime, slowY.SlowTime);
                case Constants.AlarmType.WorkerPresence:
                    return Equals(((WorkerPresenceAlarmSetting)x).Options, ((WorkerPresenceAlarmSetting)y).Options);
                // Any other type counts as equal once the common checks above have passed.
                default:
                    return true;
            }
        }
    }
}

/*
 * Holds a distance threshold for route-length alarms, sets the inherited Type in its constructor,
 * and calls RaiseChanged with the threshold key only when the value actually differs.
 */
using System;
using ProtoBuf;
using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.Model.AlarmSettings
{
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    [Serializable]
    public class RouteLengthChangedAlarmSetting : AlarmSetting
    {
        private DistanceUnit threshold;

        public RouteLengthChangedAlarmSetting()
        {
            Type = AlarmType.RouteLength;
        }

        public DistanceUnit Threshold
        {
            get
            {
                return threshold;
            }
            set
            {
                // Static object.Equals compares old and new values, so reassigning an equal
                // threshold neither stores it nor triggers RaiseChanged.
                if (Equals(threshold, value))
                {
                    return;
                }

                threshold = value;
                RaiseChanged(Settings.Threshold);
            }
        }
    }
}

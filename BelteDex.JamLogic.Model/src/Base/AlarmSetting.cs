using System;
using ProtoBuf;
using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.Model.AlarmSettings
{
    /// <summary>
    /// An alarm configured on a device: which alarm (Type), how long the condition must last
    /// before it is sent, and to which mailing list. Each subclass fixes Type in its constructor.
    /// The ProtoInclude tags identify the subtype on the wire and must never be reused.
    /// </summary>
    [Serializable]
    [ProtoContract]
    [ProtoInclude(100, typeof(BearingChangedAlarmSetting))]
    [ProtoInclude(101, typeof(DeploymentStatusChangedAlarmSetting))]
    [ProtoInclude(102, typeof(DeviceOffAlarmSetting))]
    [ProtoInclude(103, typeof(DisplayChangedAlarmSetting))]
    [ProtoInclude(104, typeof(GeoFenceAlarmSetting))]
    [ProtoInclude(105, typeof(IncompleteRouteAlarmSetting))]
    [ProtoInclude(106, typeof(LampDefectAlarmSetting))]
    [ProtoInclude(107, typeof(LowBatteryAlarmSetting))]
    [ProtoInclude(108, typeof(NoSpeedAlarmSetting))]
    [ProtoInclude(109, typeof(PhasePlanChangedAlarmSetting))]
    [ProtoInclude(110, typeof(RouteLengthChangedAlarmSetting))]
    [ProtoInclude(111, typeof(SideOfTheRoadChangedAlarmSetting))]
    [ProtoInclude(112, typeof(SlowTrafficAlarmSetting))]
    [ProtoInclude(113, typeof(TemperatureAlarmSetting))]
    [ProtoInclude(114, typeof(TrafficDirectionChangedAlarmSetting))]
    [ProtoInclude(115, typeof(WorkerPresenceAlarmSetting))]
    [ProtoInclude(116, typeof(CommunicationLossAlarmSetting))]
    [ProtoInclude(117, typeof(DefectivePixelAlarmSettings))]
    [ProtoInclude(118, typeof(DashcamAlarmSetting))]
    [ProtoInclude(119, typeof(BatteryTrendAlarmSetting))]
    public abstract class AlarmSetting : NotifyingObject
    {
        /// <summary>
        /// Keys of the changes the settings of the subclasses raise.
        /// </summary>
        public enum Settings
        {
            Options, Split, Threshold
        }

        private int id;
        private int delayInMinutes;
        private int mailingListId;
        private int deviceId;

        [ProtoMember(1)]
        public int Id
        {
            get => id;
            set { if (id == value) return; id = value; OnPropertyChanged(); }
        }

        [ProtoMember(2)]
        public AlarmType Type { get; set; }

        [ProtoMember(3)]
        public int DelayInMinutes
        {
            get => delayInMinutes;
            set { if (delayInMinutes == value) return; delayInMinutes = value; OnPropertyChanged(); }
        }

        [ProtoMember(4)]
        public int MailingListId
        {
            get => mailingListId;
            set { if (mailingListId == value) return; mailingListId = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// The device (or folder) the alarm is set on; 0 for a rule not tied to one yet.
        /// </summary>
        [ProtoMember(5)]
        public int DeviceId
        {
            get => deviceId;
            set { if (deviceId == value) return; deviceId = value; OnPropertyChanged(); }
        }
    }

    /// <summary>
    /// Alarm raised when the device leaves its geo-fence by more than Tolerance metres.
    /// </summary>
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class GeoFenceAlarmSetting : AlarmSetting
    {
        private double tolerance;

        public GeoFenceAlarmSetting()
        {
            Type = AlarmType.GeoFence;
        }

        public double Tolerance
        {
            get => tolerance;
            set { if (tolerance == value) return; tolerance = value; OnPropertyChanged(); }
        }
    }

    /// <summary>
    /// Alarm raised when the battery voltage falls below Threshold volts.
    /// </summary>
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class LowBatteryAlarmSetting : AlarmSetting
    {
        private double threshold;

        public LowBatteryAlarmSetting()
        {
            Type = AlarmType.LowBattery;
        }

        public double Threshold
        {
            get => threshold;
            set { if (threshold == value) return; threshold = value; OnPropertyChanged(); }
        }
    }
}

using System;
using System.Collections.Generic;
using ProtoBuf;
using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.Model.Containers
{
    /// <summary>
    /// Root of every stored container (devices, files, folders, plans). It carries the key, the
    /// name and the change notification that all setters of the subclasses go through. The
    /// ProtoInclude tags identify the subtype on the wire and must never be reused.
    /// </summary>
    [Serializable]
    [ProtoContract]
    [ProtoInclude(100, typeof(Device))]
    [ProtoInclude(101, typeof(FileContainer))]
    [ProtoInclude(102, typeof(Folder))]
    [ProtoInclude(103, typeof(TldPhasePlan))]
    [ProtoInclude(104, typeof(TrafficLightPhasePlan))]
    public abstract class ContainerBase : NotifyingObject, IDatabaseEntity
    {
        #region Keys of the change notifications

        // Each key names the property whose change is raised; the raised name is the key's name.
        public enum ContainerProperty
        {
            AverageLength, Conditions, CrossStreetEnd, DirectionEnd, DownstreamDirection, DownstreamGap,
            DownstreamHeadway, DownstreamLaneStatistics, DownstreamLanes, DownstreamOccupancy, DownstreamSpeed,
            DownstreamSpeed85, DownstreamVehicleCount, FreeFlowTravelTime, Gap, GpsData, Headway, LaneFilterCount,
            LaneFilterMinute, LaneStatistics, Length, MajorTravelTime, MilePostEnd, ModerateTravelTime,
            NormalOccupancy, NormallyExpectedTravelTime, Occupancy, Options, RelRouteDevices,
            RelRouteDevicesUnordered, RoadEnd, RouteType, SasProperties, SlowOccupancy, Speed, Speed85,
            StoppedOccupancy, Timestamp, TravelTime, TravelTimeOffset, Upstream, UpstreamDirection, UpstreamLanes,
            VehicleCount, WzActivities, WzActivity
        }

        public enum ModelFieldId
        {
            Capacity, CommunicationSetting, ControlInSystemBrowser, Data, FlaggingType, Height, Interface, Locked,
            PairedUnitSerialNumber, ProductOrder, RSSI, SubscriptionEnd, SubscriptionStart, UsageMode, Width
        }

        public enum ModelProperty
        {
            ActivationDate, ActivationDetail, ActivationType, CreateWorkzone, DefaultMessage, Fans, Flowcharts,
            HumiditySensors, IlluminationMode, IlluminationOutput, IlluminationPhotocell, IsActive, LastError,
            LastStatusUpdate, LightSensors, Message, MessageOverride, MultiParameters, Parameter, Periodicity,
            PixelFailures, PowerSensors, SlowOut, State, TemperatureSensors, Timestamp, Visibility,
            WaterLayerThickness, WindDirection, WindGust, WindSpeed, WorkerCount, WorkflowTemplateFileName,
            WorkflowTemplateId, WorkflowTemplateVariable, WorkflowVariable
        }

        public enum Notification
        {
            CellularIp, DevToWatch, DevicesToWatch, HasBeltedexFirmware, LastPlate, NormalSpeed, NormalVehicleCount,
            PlatesPerHour, RadarSetupParameters, Script, SlowIn, SlowOut, SlowSpeed, SlowVehicleCount, Speed,
            Speed85, SpeedErrorMargin, SpeedLogAddress, SpeedThreshold, StoppedSpeed, StoppedVehicleCount,
            TrafficLightIntersections, VehicleCount, VerticalTiltAngle, ViolationsPerHour, VirtualRadarMaxSpeed,
            VirtualRadarMinSpeed
        }

        public enum propertyIndex
        {
            ApplyCommLossAlarm, ApplyNoSpeedAlarm, ApplyVoltageAlarm, Billing, Bitmap, CommLossAlarmMailingList,
            Config, DefaultMessage, LaneFilterCount, LaneFilterMinute, LastLocalAtivationDate, Model,
            NoSpeedAlarmMailingList, NormalOccupancy, NormalSpeed, NormalVehicleCount, Options, SerializedData,
            SlowIn, SlowOccupancy, SlowOut, SlowSpeed, SlowVehicleCount, Speed, Speed85, StoppedOccupancy,
            StoppedSpeed, StoppedVehicleCount, SubAddress, TrailerMode, UniformizeDeviceParameters, VehicleCount,
            VirtualRadarMaxSpeed, VirtualRadarMinSpeed, VoltageAlarmMailingList
        }

        public enum PropertyNames
        {
            Alias, Devices, DisplayMode, DrivewaySide, ErrorMode, GeoFence, Incidents, PairedUnitSerialNumber, RSSI,
            RadioChannel, SerializedData
        }

        public enum JamProperty
        {
            DrivingSide, Pattern, PhasePlanVersion, Sequences, SubAddress, Timestamp, TrafficLightSegment,
            TrafficLightUnit, Visibility
        }

        #endregion

        private int id;
        private string name;

        [ProtoMember(1)]
        public int Id
        {
            get => id;
            set
            {
                if (id == value)
                    return;
                id = value;
                RaisePropertyChanged();
            }
        }

        [ProtoMember(2)]
        public string Name
        {
            get => name;
            set
            {
                if (string.Equals(name, value, StringComparison.Ordinal))
                    return;
                name = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Id of the folder that holds this container (-100 is the favourites folder).
        /// </summary>
        [ProtoMember(3)]
        public int Parent { get; set; }

        /// <summary>
        /// The organisations this container is shared with, by organisation id, with the access each
        /// one has; null or empty when it is not shared.
        /// </summary>
        [ProtoMember(4)]
        public Dictionary<int, SharePermission> SharedTo { get; set; }

        /// <summary>
        /// Id of the organisation (enterprise) that owns this container.
        /// </summary>
        [ProtoMember(5)]
        public int EnterpriseId { get; set; }

        [ProtoIgnore]
        public abstract ContainerType Type { get; }

        /// <summary>
        /// Pairs this container's single relations with those of newVal. The base has none, but
        /// always returns a list so subclasses can add to it.
        /// </summary>
        public virtual List<KeyValuePair<IDatabaseEntity, IDatabaseEntity>> GetOneRelations(IDatabaseEntity newVal)
        {
            return new List<KeyValuePair<IDatabaseEntity, IDatabaseEntity>>();
        }

        /// <summary>
        /// Pairs this container's collection relations with those of newVal; an empty list here.
        /// </summary>
        public virtual List<KeyValuePair<object, object>> GetManyRelations(IDatabaseEntity newVal)
        {
            return new List<KeyValuePair<object, object>>();
        }

    }
}

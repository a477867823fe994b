using System;
using ProtoBuf;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.TLD;

namespace BelteDex.JamLogic.Model
{
    /// <summary>
    /// The status a VMS controller reports (VIP16 status frame).
    /// </summary>
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class VmsStatus
    {
        public ShortErrorStatus ShortErrorStatus { get; set; }
        public ControllerErrorStatus ControllerErrorStatus { get; set; }
        public DmsMsgSourceMode MessageSourceMode { get; set; }
        public DmsMessageMemoryType MessageType { get; set; }
        public int MessageNumber { get; set; }

        /// <summary>
        /// Time since the controller started, in hundredths of a second; null when not reported.
        /// </summary>
        public uint? SysUpTime { get; set; }

        /// <summary>
        /// When the server took the report, and the sign's own clock (UTC and local) at that time.
        /// </summary>
        public DateTime ReportUtcDateTime { get; set; }
        public DateTime DeviceUtcDateTime { get; set; }
        public DateTime DeviceLocalDateTime { get; set; }

        public DmsSignType SignType { get; set; }
        public int SignHeightPixels { get; set; }
        public int SignWidthPixels { get; set; }

        /// <summary>
        /// The message on display, and its time remaining in minutes (65535: no end).
        /// </summary>
        public Containers.Message Message { get; set; }
        public int MessageTimeRemaining { get; set; }
        public DmsActivateMsgError MessageActivationError { get; set; }

        /// <summary>
        /// Illumination (NTCIP 1203): the control mode (a DmsIllumControl value), the light output
        /// (0 to 65535) and the photocell level against its maximum; null when not reported.
        /// </summary>
        public int? IlluminationControl { get; set; }
        public int? IlluminationLightOutputStatus { get; set; }
        public int? IlluminationPhotocellLevelStatus { get; set; }
        public int? IlluminationMaxPhotocellLevel { get; set; }
        public PowerSource PowerSource { get; set; }
        public PowerUnit SignPower { get; set; }
        public PowerUnit SolarPower { get; set; }
        public PowerUnit LinePower { get; set; }
        public TemperatureUnit TempMaxAmbient { get; set; }
        public TemperatureUnit TempMaxCtrlCabinet { get; set; }
        public TemperatureUnit TempMaxSignHousing { get; set; }
        public GpsPosition GpsPosition { get; set; }
        public int? Bearing { get; set; }

        /// <summary>
        /// States (display-off reasons) to add to the device's state.
        /// </summary>
        public DeviceState AdditionalStateToAdd { get; set; }

        public ushort Io { get; set; }
        public VmsPushParameters PushStatus { get; set; }
    }

    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class VmsPushParameters
    {
        public bool Enable { get; set; }
    }

    /// <summary>
    /// The status an automated flagger assistance device cluster reports.
    /// </summary>
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class AfadStatus
    {
        public AfadUnitMode UnitMode { get; set; }
        public AfadUsageMode UsageMode { get; set; }
        public byte[] PrimaryRadioAddress { get; set; }
        public string PrimarySerialNumber { get; set; }
        public byte[] SecondaryRadioAddress { get; set; }
        public string SecondarySerialNumber { get; set; }
        public AfadUnitStatus PrimaryUnitStatus { get; set; }
        public AfadClusterStatus Status { get; set; }
        public LightStatus PrimaryLightStatus { get; set; }
        public LightStatus SecondaryLightStatus { get; set; }
        public AfadGateStatus GateStatus { get; set; }
        public uint SysUpTime { get; set; }
        public PowerSource PowerSource { get; set; }
        public PowerUnit BatteryPower { get; set; }
        public PowerUnit SolarPower { get; set; }
        public PowerUnit LinePower { get; set; }
        public GpsPosition GpsPosition { get; set; }
        public float? Bearing { get; set; }
    }

    /// <summary>
    /// The status a driveway assistance device reports, with that of its traffic-light cluster.
    /// </summary>
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class DadStatus
    {
        public byte[] TldRadioAddress { get; set; }
        public string TldSerialNumber { get; set; }
        public byte[] DadRadioAddress { get; set; }
        public string DadSerialNumber { get; set; }
        public string Alias { get; set; }
        public DadUnitStatus Status { get; set; }
        public TldShortErrorStatus TldClusterStatus { get; set; }
        public DadDisplayMode Mode { get; set; }
        public TldLightState ErrorMode { get; set; }
        public DadDrivewaySide DrivewaySide { get; set; }
        public byte RadioChannel { get; set; }
        public uint SysUpTime { get; set; }
        public PowerSource PowerSource { get; set; }
        public PowerUnit BatteryPower { get; set; }
        public PowerUnit SolarPower { get; set; }
        public PowerUnit LinePower { get; set; }
        public GpsPosition GpsPosition { get; set; }
        public int? Bearing { get; set; }
    }
}

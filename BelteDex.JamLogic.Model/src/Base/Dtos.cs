using System;
using ProtoBuf;

namespace BelteDex.JamLogic.Model
{
    // Messages that travel in task parameters, task results and device properties. Their fields
    // are added as the code that reads them needs.

    /// <summary>
    /// An item of a batch device attribution log of the bridge API.
    /// </summary>
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class BatchDeviceAttributionItem
    {
    }

    /// <summary>
    /// The brightness settings of a sign.
    /// </summary>
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class BrightnessParameters
    {
    }

    /// <summary>
    /// A DATEX II location known to a device.
    /// </summary>
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class Datex2Location
    {
    }

    /// <summary>
    /// The time left on a device subscription.
    /// </summary>
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class DbsTimeLeft
    {
    }

    /// <summary>
    /// The display information of a sign.
    /// </summary>
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class DisplayInfoObject
    {
        /// <summary>
        /// Display size in pixels.
        /// </summary>
        public uint Width { get; set; }
        public uint Height { get; set; }
    }

    /// <summary>
    /// An entry of a device event log.
    /// </summary>
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class EventLog
    {
    }

    /// <summary>
    /// The configuration of a device event log.
    /// </summary>
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class EventLogConfiguration
    {
    }

    /// <summary>
    /// An incident recorded on a corridor.
    /// </summary>
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class IncidentLog
    {
    }

    /// <summary>
    /// Traffic statistics of one lane.
    /// </summary>
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class LaneStatistics
    {
    }

    /// <summary>
    /// Pavement sensor readings of a weather station.
    /// </summary>
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class PavementStatistics
    {
    }

    /// <summary>
    /// Surface sensor readings of a weather station.
    /// </summary>
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class SurfaceStatistics
    {
    }

    /// <summary>
    /// Wind readings of a weather station.
    /// </summary>
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class WindStatistics
    {
    }

    /// <summary>
    /// The setup of a radar data logger.
    /// </summary>
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class RadarSetupParameters
    {
    }

    /// <summary>
    /// The setup of a regulator reset box.
    /// </summary>
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class RegResetBoxSetupParameters
    {
    }

    /// <summary>
    /// The information a reset box reports.
    /// </summary>
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class ResetBoxInfoParameters
    {
    }

    /// <summary>
    /// The setup of a reset box.
    /// </summary>
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class ResetBoxSetupParameters
    {
    }

    /// <summary>
    /// Traffic statistics of one route segment.
    /// </summary>
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class SegmentStatistics
    {
    }

    /// <summary>
    /// The SMTP server settings of a device.
    /// </summary>
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class SmtpServerInfos
    {
    }

    /// <summary>
    /// The status a speed trailer reports.
    /// </summary>
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class SpeedTrailerStatusParameters
    {
        public SpeedTrailerStatus Status { get; set; }
        /// <summary>
        /// The thresholds and bitmap the trailer holds.
        /// </summary>
        public Containers.SpeedTrailerTriggers Triggers { get; set; }
    }

    /// <summary>
    /// The error and mode flags of a speed trailer's solar regulator, radar and display.
    /// </summary>
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class SpeedTrailerStatus
    {
        public bool GpsMissing { get; set; }
        /// <summary>
        /// Solar regulator mode bits (1 bulk, 2 absorption, 3 float).
        /// </summary>
        public byte OperationMode { get; set; }
        public bool RegTemperatureError { get; set; }
        public bool RegBatteryError { get; set; }
        public bool RegCommError { get; set; }
        public VIP16.SpeedTrailer.SpeedUnits RadarSpeedUnit { get; set; }
        public bool RadarKeepClock { get; set; }
        public bool RadarNoSpeedSpeedPort { get; set; }
        public bool RadarNoSpeedLogPort { get; set; }
        public bool DisplayPhotocellError { get; set; }
        public bool DisplayDfiError { get; set; }
        public bool DisplayCommError { get; set; }
        public bool EepromError { get; set; }
    }

    /// <summary>
    /// The triggers of a speed trailer.
    /// </summary>
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class SpeedTrailerTriggersObject
    {
        /// <summary>
        /// Speed thresholds: display min/max, blink, bitmap trigger, bitmap number, and the beacon,
        /// red-blue, strobe and horn triggers.
        /// </summary>
        public byte DTmin { get; set; }
        public byte DTmax { get; set; }
        public byte DTblink { get; set; }
        public byte DTimg { get; set; }
        public byte DNimg { get; set; }
        public byte BTrig { get; set; }
        public byte RbTrig { get; set; }
        public byte STrig { get; set; }
        public byte HTrig { get; set; }
        public VIP16.SpeedTrailer.AccActif AccActif { get; set; }
        /// <summary>
        /// The character code of 'M' (mph) or 'K' (km/h).
        /// </summary>
        public byte SpeedUnit { get; set; }
    }

    /// <summary>
    /// The billing information of a smart work zone.
    /// </summary>
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class SwzBilllingInfo
    {
    }

    /// <summary>
    /// The status a traffic-light controller reports.
    /// </summary>
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class TldStatus
    {
    }

    /// <summary>
    /// The information of a traffic-light unit.
    /// </summary>
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class UnitInfo
    {
        public Constants.TldUnitStatus TldUnitStatus { get; set; }

        /// <summary>
        /// One entry per lantern head card of the unit, in card order.
        /// </summary>
        public System.Collections.Generic.List<TldCarteTeteInfos> CarteTeteInfos { get; set; } = new();

        public System.Collections.Generic.List<GpsPosition> GpsPosition { get; set; } = new();

        /// <summary>
        /// The power readings of the unit's regulator (battery, solar, ...).
        /// </summary>
        public System.Collections.Generic.List<PowerUnit> PowersRegIps { get; set; } = new();

        /// <summary>
        /// What a lantern head card reports: its lamps and its inputs; null when not reported.
        /// </summary>
        [Serializable]
        [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
        public class TldCarteTeteInfos
        {
            public VIP16.CarteTete.CarteTeteLampStatusObject LampStatus { get; set; }

            public VIP16.CarteTete.CarteTeteInputsStatusObject Inputs { get; set; }
        }
    }

    /// <summary>
    /// The control parameters of a sign.
    /// </summary>
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class VmsControlParameters
    {
    }

    /// <summary>
    /// The maintenance report of a sign.
    /// </summary>
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class VmsMaintenance
    {
        public VmsStatus VmsStatus { get; set; }

        public System.Collections.Generic.List<NTCIPEntry.PixelFailureEntry> PixelStatus { get; set; }

        public System.Collections.Generic.List<NTCIPEntry.FanEntry> FanStatus { get; set; }

        public System.Collections.Generic.List<NTCIPEntry.LightSensorEntry> LightSensorStatus { get; set; }

        public System.Collections.Generic.List<NTCIPEntry.HumiditySensorEntry> HumiditySensorStatus { get; set; }

        public System.Collections.Generic.List<NTCIPEntry.TemperatureSensorEntry> TemperatureSensorStatus { get; set; }

        public System.Collections.Generic.List<NTCIPEntry.PowerEntry> PowerStatus { get; set; }

        /// <summary>
        /// One bit per open door, bit 0 for door 1; null when not reported.
        /// </summary>
        public long? DoorBitfield { get; set; }
    }
}

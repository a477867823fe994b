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
    /// A condition of a schedule.
    /// </summary>
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class ScheduleCondition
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
    }

    /// <summary>
    /// The triggers of a speed trailer.
    /// </summary>
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class SpeedTrailerTriggersObject
    {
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
    }
}

using System;
using ProtoBuf;

namespace BelteDex.JamLogic.Model.NTCIPEntry
{
    // Rows of the NTCIP 1203 sign status tables a VMS reports.

    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class FanEntry
    {
        public string Description { get; set; }

        public Constants.DmsClimateCtrlStatus Status { get; set; }

        public bool IsOn { get; set; }

        public Constants.DmsClimateCtrlType Type { get; set; }
    }

    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class HumiditySensorEntry
    {
        public string Description { get; set; }

        /// <summary>
        /// The sensor's current reading, in the unit of its table.
        /// </summary>
        public int CurrentReading { get; set; }

        public Constants.DmsHumiditySensorStatus Status { get; set; }
    }

    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class LightSensorEntry
    {
        public string Description { get; set; }

        /// <summary>
        /// The sensor's current reading, in the unit of its table.
        /// </summary>
        public int CurrentReading { get; set; }

        public Constants.DmsLightSensorStatus Status { get; set; }
    }

    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class PixelFailureEntry
    {
        /// <summary>
        /// Column of the pixel, from 1 at the left.
        /// </summary>
        public int X { get; set; }

        /// <summary>
        /// Row of the pixel, from 1 at the top.
        /// </summary>
        public int Y { get; set; }

        public Constants.PixelStatus Status { get; set; }
    }

    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class PowerEntry
    {
        public string Description { get; set; }

        public Constants.DmsPowerType Type { get; set; }

        /// <summary>
        /// Volts in hundredths (1234 is 12.34 V); null when not reported.
        /// </summary>
        public int? Voltage { get; set; }

        /// <summary>
        /// Amperes in hundredths; null when not reported.
        /// </summary>
        public int? Current { get; set; }

        public Constants.DmsPowerStatus Status { get; set; }
    }

    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class TemperatureSensorEntry
    {
        public string Description { get; set; }

        /// <summary>
        /// The sensor's current reading, in the unit of its table.
        /// </summary>
        public int CurrentReading { get; set; }

        public Constants.DmsTempSensorStatus Status { get; set; }
    }
}

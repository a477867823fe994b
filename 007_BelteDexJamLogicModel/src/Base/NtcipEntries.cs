using System;
using ProtoBuf;

namespace BelteDex.JamLogic.Model.NTCIPEntry
{
    // Rows of the NTCIP 1203 sign status tables a VMS reports.

    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class FanEntry
    {
    }

    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class HumiditySensorEntry
    {
    }

    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class LightSensorEntry
    {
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
    }

    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class TemperatureSensorEntry
    {
    }
}

using System;
using System.IO;
using ProtoBuf;
using BelteDex.JamLogic.Model.VIP16.Constants;
using BelteDex.Utilities;

namespace BelteDex.JamLogic.Model.VIP16.Common
{
    /// <summary>
    /// The power block a VIP16 device reports: sensor type, voltage state, then voltage and
    /// current as big-endian 16-bit values (6 bytes). Subclasses append their own bytes.
    /// </summary>
    [Serializable]
    [ProtoContract]
    [ProtoInclude(100, typeof(PowerChargerObject))]
    public class PowerObject : NotifyingObject, IVip16Deserializable
    {
        /// <summary>
        /// Keys of the changes the subclasses raise.
        /// </summary>
        public enum UpdateEvent
        {
            ChargerState, IsCharging
        }

        [ProtoMember(1)]
        public SensorType SensorType { get; set; }

        [ProtoMember(2)]
        public PowerSensorState VoltageState { get; set; }

        [ProtoMember(3)]
        public int Voltage { get; set; }

        [ProtoMember(4)]
        public int Current { get; set; }

        public virtual void Deserialize(BinaryReader r, float version)
        {
            SensorType = (SensorType)r.ReadByte();
            VoltageState = (PowerSensorState)r.ReadByte();
            Voltage = r.ReadUInt16BigEndian();
            Current = r.ReadUInt16BigEndian();
        }
    }

    /// <summary>
    /// The temperature block a VIP16 device reports.
    /// </summary>
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class TemperatureObject
    {
        public SensorType SensorType { get; set; }
        public SensorState SensorState { get; set; }
        public sbyte TemperatureValue { get; set; }
    }
}

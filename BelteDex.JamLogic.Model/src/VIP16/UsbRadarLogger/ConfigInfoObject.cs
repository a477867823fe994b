/*
 * Reads a fixed 19-byte configuration record into four sub-objects in stream order: Bluetooth,
 * radar, power and temperature. Each 16-bit field is big-endian, with the high byte first. Two
 * status bytes are read and discarded, so the stream layout must match this sequence exactly.
 */
using System.IO;
using ProtoBuf;
using BelteDex.JamLogic.Model.VIP16.Common;
using BelteDex.JamLogic.Model.VIP16.Constants;

namespace BelteDex.JamLogic.Model.VIP16.UsbRadarLogger
{
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class ConfigInfoObject : IVip16Deserializable
    {
        public ConfigInfoObject() { }
        public ConfigBlueObject ConfigBlue { get; set; }
        public ConfigRadarObject ConfigRadar { get; set; }
        public PowerObject Power { get; set; }
        public TemperatureObject Temperature { get; set; }

        /// <summary>
        /// ConfigBlue, ConfigRadar, Power and Temperature must be assigned before this is called,
        /// because it writes into them and the constructor leaves them null.
        /// </summary>
        public void Deserialize(BinaryReader r, float version)
        {
            ConfigBlue.IsBluetoothPresent = r.ReadByte() != 0x00;
            ConfigBlue.DelaySearch = r.ReadByte();
            // The high byte is shifted into the upper 8 bits and the low byte is added next, so
            // bytes 0x01,0xF4 give 256 + 244 = 500.
            ConfigBlue.DelayStop = (ushort)(r.ReadByte() << 8);
            ConfigBlue.DelayStop += r.ReadByte();

            ConfigRadar.IsRadarOn = r.ReadByte() != 0x00;
            ConfigRadar.DelayDataRadar = r.ReadByte() << 8;
            ConfigRadar.DelayDataRadar += r.ReadByte();
            ConfigRadar.BaudRadar = (BaudRate)r.ReadByte();
            // This byte is read only to keep the fields after it aligned.
            _ = r.ReadByte(); // Status, Error on last communication.

            Power.SensorType = (SensorType)r.ReadByte();
            Power.VoltageState = (PowerSensorState)r.ReadByte();
            Power.Voltage = r.ReadByte() << 8;
            Power.Voltage += r.ReadByte();
            Power.Current = r.ReadByte() << 8;
            Power.Current += r.ReadByte();
            _ = r.ReadByte(); // Reset reason (Data is relevant only in System Mode)

            Temperature.SensorType = (SensorType)r.ReadByte();
            Temperature.SensorState = (SensorState)r.ReadByte();
            // This is a signed byte, so the temperature ranges from -128 to 127.
            Temperature.TemperatureValue = r.ReadSByte();
        }
    }
}

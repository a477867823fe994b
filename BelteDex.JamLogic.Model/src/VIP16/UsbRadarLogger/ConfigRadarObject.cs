/*
 * Holds radar settings and reads them from 4 bytes: an on/off flag, a big-endian 16-bit delay and
 * a baud-rate code.
 */
using ProtoBuf;
using System.IO;
using BelteDex.JamLogic.Model.VIP16.Constants;

namespace BelteDex.JamLogic.Model.VIP16.UsbRadarLogger
{
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class ConfigRadarObject : IVip16Deserializable
    {
        public bool IsRadarOn { get; set; }
        public int DelayDataRadar { get; set; }
        public BaudRate BaudRadar { get; set; }

        public ConfigRadarObject()
        {
            // This default holds until Deserialize overwrites it.
            DelayDataRadar = 1000;
        }

        public void Deserialize(BinaryReader r, float version)
        {
            IsRadarOn = r.ReadByte() != 0x00;
            // Bytes 0x03,0xE8 give 768 + 232 = 1000, so the delay ranges from 0 to 65535.
            DelayDataRadar = r.ReadByte() << 8;
            DelayDataRadar += r.ReadByte();
            BaudRadar = (BaudRate)r.ReadByte();
        }
    }
}

/*
 * Reads three bytes: DelaySearch from the first, then DelayStop as a big-endian 16-bit value;
 * version is ignored.
 */
using ProtoBuf;
using System.IO;

namespace BelteDex.JamLogic.Model.VIP16.BlueMac
{
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class ConfigBlueMacObject : IVip16Deserializable
    {

        public ConfigBlueMacObject() { }

        public byte DelaySearch { get; set; }
        public ushort DelayStop { get; set; }

        public void Deserialize(BinaryReader r, float version)
        {
            DelaySearch = r.ReadByte();
            // For example, the bytes 0x01 0x2C give 300.
            DelayStop = (ushort)(r.ReadByte() << 8);
            DelayStop += r.ReadByte();
        }
    }
}

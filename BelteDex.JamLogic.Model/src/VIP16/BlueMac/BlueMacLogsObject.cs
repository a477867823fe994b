/*
 * Parses a stream of 8-byte records into BlueMacLog entries, each a big-endian 32-bit time
 * followed by a big-endian 32-bit MAC value, and appends them to DataEntry until the stream runs
 * out. A partial record at the end is dropped rather than reported. The version argument is not
 * used.
 */
using ProtoBuf;
using System.Collections.Generic;
using System.IO;

namespace BelteDex.JamLogic.Model.VIP16.BlueMac
{
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class BlueMacLogsObject : IVip16Deserializable
    {
        public List<BlueMacLog> DataEntry { get; set; }

        public BlueMacLogsObject()
        {
            DataEntry = new List<BlueMacLog>();
        }

        public void Deserialize(BinaryReader r, float version)
        {
            while (r.BaseStream.Position < r.BaseStream.Length)
            {
                try
                {
                    BlueMacLog blueMacEntry = new BlueMacLog();

                    // Récupérer le temps de la MAC address
                    byte[] timeBuffer = r.ReadBytes(4);
                    // ReadBytes returns fewer bytes at end of stream, so a record cut short stops
                    // parsing here and nothing is added for it.
                    if (timeBuffer.Length < 4)
                        break;
                    // The first byte is the most significant: bytes 00 00 01 02 give 258.
                    blueMacEntry.Time = (uint)timeBuffer[0] << 24;
                    blueMacEntry.Time += (uint)timeBuffer[1] << 16;
                    blueMacEntry.Time += (uint)timeBuffer[2] << 8;
                    blueMacEntry.Time += timeBuffer[3]; 

                    // Récupérer l'adresse MAC
                    byte[] macAddrBuffer = r.ReadBytes(4);
                    if (macAddrBuffer.Length < 4)
                        break;
                    blueMacEntry.MacAddress = (uint)macAddrBuffer[0] << 24;
                    blueMacEntry.MacAddress += (uint)macAddrBuffer[1] << 16;
                    blueMacEntry.MacAddress += (uint)macAddrBuffer[2] << 8;
                    blueMacEntry.MacAddress += macAddrBuffer[3];

                    // The entry is added only after both fields were read in full, so DataEntry
                    // never holds a half-filled record.
                    DataEntry.Add(blueMacEntry);
                }
                catch (EndOfStreamException)
                {
                    break;
                }
            }
        }
    }

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class BlueMacLog
    {
        public uint MacAddress { get; set; }
        public uint Time { get; set; }
    }
}

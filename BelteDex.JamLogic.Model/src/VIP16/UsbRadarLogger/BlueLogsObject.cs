/*
 * Turns a raw binary stream into detection records and a small settings object; all classes carry
 * protobuf contracts that cover every public member. BlueLogsObject loops to the end of the
 * stream, building one BlueLog per complete record and appending it to a list. ConfigBlueObject
 * reads a fixed four-byte layout. Neither Deserialize uses its version argument.
 */
using ProtoBuf;
using System.IO;
using BelteDex.JamLogic.Model.VIP16.Common;

namespace BelteDex.JamLogic.Model.VIP16.UsbRadarLogger
{
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class BlueLogsObject : IVip16Deserializable
    {
        /// <summary>
        /// Records keep the order in which they appear in the stream.
        /// </summary>
        public System.Collections.Generic.List<BlueLog> DataEntry { get; set; }

        public BlueLogsObject()
        {
            // Starting empty lets Deserialize append directly, and an empty stream leaves zero
            // records.
            DataEntry = [];
        }

        public void Deserialize(BinaryReader r, float version)
        {
            // Each record is 14 bytes: a 6-byte address, then two 4-byte times. Records are read
            // until the stream ends.
            while (r.BaseStream.Position < r.BaseStream.Length)
            {
                try
                {
                    BlueLog bl = new();
                    // ReadBytes returns a shorter array near the end of the stream instead of
                    // throwing, so a short address is caught by the length checks on the times
                    // that follow.
                    byte[] readValue = r.ReadBytes(6);

                    bl.MacAddress = readValue;

                    readValue = r.ReadBytes(4);
                    // Breaking here drops only the partial record; records already added stay in
                    // the list.
                    if (readValue.Length < 4)
                        break;

                    // The times are big-endian. For example, bytes 00 00 01 2C give 300.
                    bl.FirstDetectionTime = ((uint)readValue[0]) << 24;
                    bl.FirstDetectionTime += ((uint)readValue[1]) << 16;
                    bl.FirstDetectionTime += ((uint)readValue[2]) << 8;
                    bl.FirstDetectionTime += readValue[3];

                    readValue = r.ReadBytes(4);
                    if (readValue.Length < 4)
                        break;

                    bl.LastDetectionTime = ((uint)readValue[0]) << 24;
                    bl.LastDetectionTime += ((uint)readValue[1]) << 16;
                    bl.LastDetectionTime += ((uint)readValue[2]) << 8;
                    bl.LastDetectionTime += readValue[3];

                    // A record reaches the list only after both times were read in full.
                    DataEntry.Add(bl);
                }
                catch (EndOfStreamException)
                {
                    // Stops the loop but keeps the records already added.
                    break;
                }
            }
        }
    }

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class BlueLog
    {
        public BlueLog() { }
        public byte[] MacAddress { get; set; }
        public uint FirstDetectionTime { get; set; }
        public uint LastDetectionTime { get; set; }
    }

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class ConfigBlueObject : IVip16Deserializable
    {
        public ConfigBlueObject() { }
        public bool IsBluetoothPresent { get; set; }
        public byte DelaySearch { get; set; }
        public ushort DelayStop { get; set; }

        public void Deserialize(BinaryReader r, float version)
        {
            // The four bytes come in a fixed order: flag, search delay, then the two stop-delay
            // bytes. Any nonzero flag byte counts as true, and ReadByte throws if the stream runs
            // out.
            IsBluetoothPresent = r.ReadByte() != 0x00;
            DelaySearch = r.ReadByte();
            // The high byte comes first, so bytes 03 E8 give 1000.
            DelayStop = (ushort)(r.ReadByte() << 8);
            DelayStop += r.ReadByte();
        }
    }
}

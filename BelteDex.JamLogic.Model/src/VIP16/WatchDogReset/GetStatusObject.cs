/*
 * Parses a watchdog-reset status reply into a reset-type byte, a four-byte run time and, if the
 * stream has more data, a four-byte DbsDelay. Each multi-byte value is read with the most
 * significant byte first.
 */
using System;
using System.IO;
using ProtoBuf;
using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.Model.VIP16.WatchDogReset
{
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class GetStatusObject : IVip16Deserializable
    {
        public GetStatusObject () {}
        public LastResetType LastResetType { get; set; }
        public UInt32 RunTime { get; set; }
        public UInt32 DbsDelay { get; set; }

        public void Deserialize ( BinaryReader r, float version )
        {
            LastResetType = (LastResetType) r.ReadByte ( );
            byte [] arr = r.ReadBytes ( 4 );
            UInt32 val = ((UInt32) arr [0]) << 24;
            val += ((UInt32) arr [1]) << 16;
            val += ((UInt32) arr [2]) << 8;
            val += arr [3];
            RunTime = val;
            // Shorter replies end after RunTime, and DbsDelay then keeps its default of 0. This
            // way both a 5-byte and a 9-byte stream are accepted.
            if ( r.BaseStream.Position >= r.BaseStream.Length )
            {
                return;
            }
            arr = r.ReadBytes ( 4 );
            val = ((UInt32) arr [0]) << 24;
            val += ((UInt32) arr [1]) << 16;
            val += ((UInt32) arr [2]) << 8;
            val += arr [3];
            DbsDelay = val;
        }
    }
}

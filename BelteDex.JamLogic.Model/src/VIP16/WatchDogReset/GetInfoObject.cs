/*
 * Parses a watchdog-reset info reply into a four-byte flash write counter and a four-byte voltage.
 * Both values are assembled with the most significant byte first.
 */
using System.IO;
using ProtoBuf;

namespace BelteDex.JamLogic.Model.VIP16.WatchDogReset
{
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class GetInfoObject : IVip16Deserializable
    {
        public GetInfoObject () {}
        public uint FlashWriteCounter { get; set; }
        public double Voltage { get; set; }

        public void Deserialize ( BinaryReader r, float version )
        {
            byte [] arr = r.ReadBytes ( 4 );
            FlashWriteCounter = ((uint) arr [0]) << 24;
            FlashWriteCounter += ((uint) arr [1]) << 16;
            FlashWriteCounter += ((uint) arr [2]) << 8;
            FlashWriteCounter += arr [3];
            arr = r.ReadBytes ( 4 );
            // The voltage arrives as a signed count of hundredths. For example, bytes 00 00 04 B0
            // give 1200, so Voltage is 12.00.
            int value = arr [0] << 24;
            value += arr [1] << 16;
            value += arr [2] << 8;
            value += arr [3];
            Voltage = value * .01;
        }
    }
}

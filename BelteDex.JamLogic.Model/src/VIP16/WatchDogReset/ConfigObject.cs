/*
 * Holds a watchdog-reset configuration and reads and writes it as one fixed binary layout: two
 * control byte arrays, a timeout byte after each, then a reset cycle duration. Serialize and
 * Deserialize follow the same order, and each array is preceded by a one-byte length. Deserialize
 * assigns through the properties, so incoming arrays pass through the count check and a zero
 * duration is stored as 1.
 */
using System.IO;
using ProtoBuf;
using BelteDex.Utilities;

namespace BelteDex.JamLogic.Model.VIP16.WatchDogReset
{
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class ConfigObject : IVip16Serializable, IVip16Deserializable
    {
        private byte[] _control232;
        private byte[] _control485;
        /// <summary>
        /// Starts at 1 so that a new object already meets the minimum the setter enforces.
        /// </summary>
        private byte _resetCycleDuration = 1;

        public ConfigObject () {}

        public byte[] Control232
        {
            get { return _control232; }
            set
            {
                // This is a reference comparison, so assigning the same array instance again skips
                // the count check.
                if ( _control232 != value )
                {
                    // Passes bounds 0 and 32 with a label that names the property.
                    Validation.ValidateCount ( value, 0, 32, "Control232 Length" );
                    _control232 = value;
                }
            }
        }

        public byte TimeOut232 { get; set; }

        public byte[] Control485
        {
            get { return _control485; }
            set
            {
                if ( _control485 != value )
                {
                    Validation.ValidateCount ( value, 0, 32, "Control485 Length" );
                    _control485 = value;
                }
            }
        }

        public byte TimeOut485 { get; set; }

        public byte ResetCycleDuration
        {
            get { return _resetCycleDuration; }
            set
            {
                // For a byte, 0 is the only value below 1, so a 0 read from the stream or set in
                // code is stored as 1.
                if ( value < 1 )
                {
                    value = 1;
                }
                _resetCycleDuration = value;
            }
        }

        public void Serialize ( BinaryWriter w, float version )
        {
            // The length goes out as a single byte ahead of the array, which tells Deserialize how
            // many bytes to read back.
            w.Write ( (byte) Control232.Length );
            w.Write ( Control232 );
            w.Write ( TimeOut232 );
            w.Write ( (byte) Control485.Length );
            w.Write ( Control485 );
            w.Write ( TimeOut485 );
            w.Write ( ResetCycleDuration );
        }

        public void Deserialize ( BinaryReader r, float version )
        {
            int length = r.ReadByte ( );
            Control232 = r.ReadBytes ( length );
            TimeOut232 = r.ReadByte ( );
            length = r.ReadByte ( );
            Control485 = r.ReadBytes ( length );
            TimeOut485 = r.ReadByte ( );
            ResetCycleDuration = r.ReadByte ( );
        }
    }
}

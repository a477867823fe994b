/*
 * Models device configuration settings as small typed records, each serializable two ways: through
 * protobuf-net via the ProtoContract attributes, and through a hand-written binary form of a type
 * byte, a length byte and a payload. OneByteStruct and TwoByteStruct hold that binary layout, and
 * each named record subclasses one of them and only fixes its Type through the base constructor.
 * Six settings come in both a one-byte and a two-byte form that share a type code, so on the wire
 * only the length byte tells them apart. Serialize writes the type byte but Deserialize does not
 * read it, so code reading a stream must consume that byte before calling Deserialize.
 */
using ProtoBuf;
using System;
using System.IO;

namespace BelteDex.JamLogic.Model.VIP16.SpeedTrailer
{
    /// <summary>
    /// With ImplicitFields.AllPublic, protobuf-net numbers public members implicitly for this class
    /// and every nested record, so renaming or adding a public property can change the field
    /// numbers that previously stored data relies on.
    /// </summary>
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class SpeedTrailerConfigStructure
    {
        /// <summary>
        /// Common contract for a record: Type supplies the first byte written, and Serialize and
        /// Deserialize move the bytes after it.
        /// </summary>
        public interface ISpStruct
        {
            SpeedTrailerConfigStructType Type { get; set; }

            void Deserialize(BinaryReader r, float version);

            void Serialize(BinaryWriter w, float version);
        }

        [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
        public class OneByteStruct : ISpStruct
        {
            /// <summary>
            /// Leaves Type at its default, which is 0, i.e. SpeedUnit, until something sets it;
            /// each subclass avoids this by passing its own code to the other constructor.
            /// </summary>
            public OneByteStruct() { }
            
            public OneByteStruct(SpeedTrailerConfigStructType type) => Type = type;

            public SpeedTrailerConfigStructType Type { get; set; }
            public byte Value { get; set; }

            /// <summary>
            /// Reads the length byte and discards it without checking it, then reads the value; the
            /// type byte must already have been consumed. For the bytes 05 01 64 the caller has
            /// taken 05, this reads 01 and sets Value to 100.
            /// </summary>
            public void Deserialize(BinaryReader r, float version)
            {
                r.ReadByte();
                Value = r.ReadByte();
            }

            /// <summary>
            /// Writes three bytes: the enum position of Type, a fixed length of 1, then Value. A
            /// DisplayMax with Value 100 becomes 05 01 64, because DisplayMax is the sixth enum
            /// member.
            /// </summary>
            public void Serialize(BinaryWriter w, float version)
            {
                w.Write((byte)Type);
                w.Write((byte)1);
                w.Write(Value);
            }
        }

        /// <summary>
        /// Same framing as OneByteStruct with an extra flag byte after the value, giving a fixed
        /// length of 2.
        /// </summary>
        [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
        public class TwoByteStruct : ISpStruct
        {
            public TwoByteStruct() { }

            public TwoByteStruct(SpeedTrailerConfigStructType type) => Type = type;

            public SpeedTrailerConfigStructType Type { get; set; }
            public byte Value { get; set; }
            public bool IsEnable { get; set; }

            /// <summary>
            /// The length byte is skipped here too, so the caller must have checked it is 2 before
            /// choosing this class; a one-byte record read this way would take the next record's
            /// type byte as the flag. Any flag byte other than exactly 1, including 0xFF, reads as
            /// false.
            /// </summary>
            public void Deserialize(BinaryReader r, float version)
            {
                r.ReadByte();
                Value = r.ReadByte();
                IsEnable = r.ReadByte() == 1;
            }

            /// <summary>
            /// Writes four bytes: type, fixed length 2, Value, then 1 or 0 for IsEnable.
            /// DisplayBlink2 with Value 30 and IsEnable true gives 02 02 1E 01, while DisplayBlink
            /// with Value 30 gives 02 01 1E.
            /// </summary>
            public void Serialize(BinaryWriter w, float version)
            {
                w.Write((byte)Type);
                w.Write((byte)2);
                w.Write(Value);
                w.Write((byte)(IsEnable ? 1 : 0));
            }
        }

        /// <summary>
        /// Both Unit members fit in a byte, so a Unit can be cast into the inherited Value; nothing
        /// in this class checks that Value holds one of them.
        /// </summary>
        [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
        public class SpeedUnit : OneByteStruct
        {
            public SpeedUnit() : base(SpeedTrailerConfigStructType.SpeedUnit) { }

            public enum Unit
            {
                Kmh = 0x4B,
                Mph = 0x4D,
            }
        }

        [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
        public class DisplayMin : OneByteStruct
        {
            public DisplayMin() : base(SpeedTrailerConfigStructType.DisplayMin) { }
        }

        [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
        public class DisplayBlink : OneByteStruct
        {
            public DisplayBlink() : base(SpeedTrailerConfigStructType.DisplayBlink) { }
        }

        /// <summary>
        /// Uses the same type code as DisplayBlink, 2, so a reader must use the length byte, 1 or
        /// 2, to pick between the two classes.
        /// </summary>
        [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
        public class DisplayBlink2 : TwoByteStruct
        {
            public DisplayBlink2() : base(SpeedTrailerConfigStructType.DisplayBlink) { }
        }

        [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
        public class DisplayBitmapTrigger : OneByteStruct
        {
            public DisplayBitmapTrigger() : base(SpeedTrailerConfigStructType.DisplayBitmapTrigger) { }
        }

        /// <summary>
        /// Two-byte counterpart of DisplayBitmapTrigger, sharing type code 3 with it.
        /// </summary>
        [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
        public class DisplayBitmapTrigger2 : TwoByteStruct
        {
            public DisplayBitmapTrigger2() : base(SpeedTrailerConfigStructType.DisplayBitmapTrigger) { }
        }

        [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
        public class DisplayBitmapNumber : OneByteStruct
        {
            public DisplayBitmapNumber() : base(SpeedTrailerConfigStructType.DisplayBitmapNumber) { }
        }

        [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
        public class DisplayMax : OneByteStruct
        {
            public DisplayMax() : base(SpeedTrailerConfigStructType.DisplayMax) { }
        }

        [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
        public class BrightnessMin : OneByteStruct
        {
            public BrightnessMin() : base(SpeedTrailerConfigStructType.BrightnessMin) { }
        }

        [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
        public class BrightnessMax : OneByteStruct
        {
            public BrightnessMax() : base(SpeedTrailerConfigStructType.BrightnessMax) { }
        }

        [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
        public class DisplayCurrentMin : OneByteStruct
        {
            public DisplayCurrentMin() : base(SpeedTrailerConfigStructType.DisplayCurrentMin) { }
        }

        [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
        public class DisplayCurrentMax : OneByteStruct
        {
            public DisplayCurrentMax() : base(SpeedTrailerConfigStructType.DisplayCurrentMax) { }
        }

        [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
        public class BeaconsTrigger : OneByteStruct
        {
            public BeaconsTrigger() : base(SpeedTrailerConfigStructType.BeaconsTrigger) { }
        }

        /// <summary>
        /// Two-byte counterpart of BeaconsTrigger, sharing type code 10 with it.
        /// </summary>
        [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
        public class BeaconsTrigger2 : TwoByteStruct
        {
            public BeaconsTrigger2() : base(SpeedTrailerConfigStructType.BeaconsTrigger) { }
        }

        [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
        public class BeaconsMode : OneByteStruct
        {
            public BeaconsMode() : base(SpeedTrailerConfigStructType.BeaconsMode) { }
        }

        [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
        public class BeaconsBrightnessMin : OneByteStruct
        {
            public BeaconsBrightnessMin() : base(SpeedTrailerConfigStructType.BeaconsBrightnessMin) { }
        }

        [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
        public class BeaconsBrightnessMax : OneByteStruct
        {
            public BeaconsBrightnessMax() : base(SpeedTrailerConfigStructType.BeaconsBrightnessMax) { }
        }

        [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
        public class BeaconsSpeed : OneByteStruct
        {
            public BeaconsSpeed() : base(SpeedTrailerConfigStructType.BeaconsSpeed) { }
        }

        [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
        public class RedBlueTrigger : OneByteStruct
        {
            public RedBlueTrigger() : base(SpeedTrailerConfigStructType.RedBlueTrigger) { }
        }

        /// <summary>
        /// Two-byte counterpart of RedBlueTrigger, sharing type code 15 with it.
        /// </summary>
        [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
        public class RedBlueTrigger2 : TwoByteStruct
        {
            public RedBlueTrigger2() : base(SpeedTrailerConfigStructType.RedBlueTrigger) { }
        }

        [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
        public class RedBlueTriggerMin : OneByteStruct
        {
            public RedBlueTriggerMin() : base(SpeedTrailerConfigStructType.RedBlueTriggerMin) { }
        }

        [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
        public class RedBlueTriggerMax : OneByteStruct
        {
            public RedBlueTriggerMax() : base(SpeedTrailerConfigStructType.RedBlueTriggerMax) { }
        }

        [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
        public class RedBlueTriggerSpeed : OneByteStruct
        {
            public RedBlueTriggerSpeed() : base(SpeedTrailerConfigStructType.RedBlueTriggerSpeed) { }
        }

        [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
        public class StrobeTrigger : OneByteStruct
        {
            public StrobeTrigger() : base(SpeedTrailerConfigStructType.StrobeTrigger) { }
        }

        /// <summary>
        /// Two-byte counterpart of StrobeTrigger, sharing type code 19 with it.
        /// </summary>
        [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
        public class StrobeTrigger2 : TwoByteStruct
        {
            public StrobeTrigger2() : base(SpeedTrailerConfigStructType.StrobeTrigger) { }
        }

        [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
        public class HornTrigger : OneByteStruct
        {
            public HornTrigger() : base(SpeedTrailerConfigStructType.HornTrigger) { }
        }

        /// <summary>
        /// Two-byte counterpart of HornTrigger, sharing type code 20 with it.
        /// </summary>
        [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
        public class HornTrigger2 : TwoByteStruct
        {
            public HornTrigger2() : base(SpeedTrailerConfigStructType.HornTrigger) { }
        }

        [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
        public class FanEnable : OneByteStruct
        {
            public FanEnable() : base(SpeedTrailerConfigStructType.FanEnable) { }
        }

        [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
        public class FanMinTemp : OneByteStruct
        {
            public FanMinTemp() : base(SpeedTrailerConfigStructType.FanMinTemp) { }
        }

        [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
        public class FanMaxTemp : OneByteStruct
        {
            public FanMaxTemp() : base(SpeedTrailerConfigStructType.FanMaxTemp) { }
        }

        [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
        public class PresentAccessories : OneByteStruct
        {
            public PresentAccessories() : base(SpeedTrailerConfigStructType.PresentAccessories) { }

            /// <summary>
            /// The Accessories members are plain numbers 0 through 3, and this class does no
            /// conversion between them and the inherited Value byte.
            /// </summary>
            public enum Accessories
            {
                Beacon = 0,
                RedNBlue = 1,
                Strobe = 2,
                Horn = 3,
            }
        }

        [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
        public class SyncTime : OneByteStruct
        {
            public SyncTime() : base(SpeedTrailerConfigStructType.SyncTime) { }
        }

        [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
        public class RadarBinWidth : OneByteStruct
        {
            public RadarBinWidth() : base(SpeedTrailerConfigStructType.RadarBinWidth) { }
        }

        [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
        public class RadarSensitivy : OneByteStruct
        {
            public RadarSensitivy() : base(SpeedTrailerConfigStructType.RadarSensitivy) { }
        }

        /// <summary>
        /// Members carry no explicit values, so each type byte is the member's position from 0:
        /// SpeedUnit is 0, DisplayBlink 2, BeaconsTrigger 10, RadarSensitivy 27. Inserting or
        /// reordering a member shifts every later code written by Serialize. The six members
        /// without a "1 byte" note are exactly those that also have a two-byte class.
        /// </summary>
        public enum SpeedTrailerConfigStructType
        {
            SpeedUnit,                  // 1 byte
            DisplayMin,                 // 1 byte
            DisplayBlink,
            DisplayBitmapTrigger,
            DisplayBitmapNumber,        // 1 byte
            DisplayMax,                 // 1 byte
            BrightnessMin,              // 1 byte
            BrightnessMax,              // 1 byte
            DisplayCurrentMin,          // 1 byte
            DisplayCurrentMax,          // 1 byte
            BeaconsTrigger,
            BeaconsMode,                // 1 byte
            BeaconsBrightnessMin,       // 1 byte
            BeaconsBrightnessMax,       // 1 byte
            BeaconsSpeed,               // 1 byte
            RedBlueTrigger,
            RedBlueTriggerMin,          // 1 byte
            RedBlueTriggerMax,          // 1 byte
            RedBlueTriggerSpeed,        // 1 byte
            StrobeTrigger,
            HornTrigger,
            FanEnable,                  // 1 byte
            FanMinTemp,                 // 1 byte
            FanMaxTemp,                 // 1 byte
            PresentAccessories,         // 1 byte
            SyncTime,                   // 1 byte
            RadarBinWidth,              // 1 byte
            RadarSensitivy              // 1 byte
        }
    }
}

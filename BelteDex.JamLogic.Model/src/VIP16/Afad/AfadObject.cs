/*
 * Turns binary replies from an AFAD unit into model objects, with one nested class per reply type,
 * each filled by its Deserialize method reading fields from a BinaryReader in a fixed order. Each
 * top-level reply first reads one schema byte and throws if it is above 1. The per-item classes,
 * LampStatus and HardwareDevice, read no schema byte; their parent reads a one-byte count and then
 * calls them in turn on the same reader. GetStatus reuses GetGps to convert raw coordinates, and
 * the classes are also marked for protobuf, XML and property-change use.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using PropertyChanged;
using ProtoBuf;
using BelteDex.Utilities;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.VPN;

namespace BelteDex.JamLogic.Model.VIP16.Afad
{
    using BelteDex.JamLogic.Model.VIP16.CarteTete;
    /// <summary>
    /// Container for the various message structures related to the AFAD subsystem.
    /// </summary>
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class AfadObject
    {
        [Serializable]
        [AddINotifyPropertyChangedInterface]
        [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
        public class GetStatus : IVip16Deserializable
        {
            private const int MaxSupportedVersion = 1;

            public AfadStatus Status { get; set; }

            /// <summary>
            /// The reader must be positioned just before the schema byte, and fields are consumed
            /// strictly in wire order, so moving or dropping any read shifts every later field. The
            /// version argument is not consulted; only the schema byte gates parsing.
            /// </summary>
            public void Deserialize(BinaryReader r, float version)
            {
                var schemaVersion = r.ReadByte();
                // Schema bytes 0 and 1 are accepted, and anything higher throws before any other
                // field is read.
                if (schemaVersion > MaxSupportedVersion)
                {
                    throw new Exception($"Bad schema version {schemaVersion}, max supported version is {MaxSupportedVersion}");
                }
                var retval = new AfadStatus();
                // Status is assigned before the fields are filled, so if a later read throws,
                // Status is left holding a partly filled object.
                Status = retval;
                var mode = r.ReadByte();
                retval.UnitMode = (AfadUnitMode)mode;
                mode = r.ReadByte();
                retval.UsageMode = (AfadUsageMode)mode;
                //Primary radio address
                var radAddr = new List<byte>();
                // The radio address is taken as exactly eight raw bytes, with no length prefix.
                for (int i = 0; i < 8; ++i)
                {
                    radAddr.Add(r.ReadByte());
                }
                retval.PrimaryRadioAddress = radAddr.ToArray();
                retval.PrimarySerialNumber = System.Text.Encoding.ASCII.GetString(r.ReadBytes(10));
                //Secondary radio address
                radAddr = new List<byte>();
                for (int i = 0; i < 8; ++i)
                {
                    radAddr.Add(r.ReadByte());
                }
                retval.SecondaryRadioAddress = radAddr.ToArray();
                retval.SecondarySerialNumber = System.Text.Encoding.ASCII.GetString(r.ReadBytes(10));
                // A serial number whose first byte is zero becomes an empty string rather than a
                // run of NUL characters, while a non-empty serial keeps any trailing padding
                // bytes.
                if (retval.PrimarySerialNumber[0] == 0)
                {
                    retval.PrimarySerialNumber = string.Empty;
                }
                if (retval.SecondarySerialNumber[0] == 0)
                {
                    retval.SecondarySerialNumber = string.Empty;
                }
                retval.PrimaryUnitStatus = (AfadUnitStatus)(r.ReadInt16BigEndian());
                retval.Status = (AfadClusterStatus)(r.ReadInt32BigEndian());
                retval.PrimaryLightStatus = (LightStatus)(r.ReadByte());
                retval.SecondaryLightStatus = (LightStatus)(r.ReadByte());
                retval.GateStatus = (AfadGateStatus)(r.ReadByte());
                var uptime = r.ReadUInt32BigEndian();
                retval.SysUpTime = uptime;
                retval.PowerSource = (PowerSource)(r.ReadByte());
                // All three power units start with null voltage and current, so a source with no
                // valid reading stays null rather than showing zero.
                retval.BatteryPower = new PowerUnit
                {
                    Voltage = null,
                    Current = null,
                    Type = PowerTypeLogType.Battery
                };
                retval.SolarPower = new PowerUnit
                {
                    Voltage = null,
                    Current = null,
                    Type = PowerTypeLogType.Solar
                };
                retval.LinePower = new PowerUnit
                {
                    Voltage = null,
                    Current = null,
                    Type = PowerTypeLogType.Line
                };
                // Raw readings are in hundredths, so a raw 1250 becomes 12.5 volts; zero or
                // negative values leave the field null.
                var volts = r.ReadInt32BigEndian() * .01f;
                var amps = r.ReadInt32BigEndian() * .01f;
                if (volts > 0)
                {
                    retval.BatteryPower.Voltage = volts;
                }
                // Current is recorded only when the same source also has a positive voltage, so a
                // positive current beside a zero voltage is dropped.
                if (volts > 0 && amps > 0)
                {
                    retval.BatteryPower.Current = amps;
                }
                volts = r.ReadInt32BigEndian() * .01f;
                amps = r.ReadInt32BigEndian() * .01f;
                if (volts > 0)
                {
                    retval.SolarPower.Voltage = volts;
                }
                if (volts > 0 && amps > 0)
                {
                    retval.SolarPower.Current = amps;
                }
                volts = r.ReadInt32BigEndian() * .01f;
                amps = r.ReadInt32BigEndian() * .01f;
                if (volts > 0)
                {
                    retval.LinePower.Voltage = volts;
                }
                if (volts > 0 && amps > 0)
                {
                    retval.LinePower.Current = amps;
                }
                // Object initializers run from left to right, so latitude, longitude and bearing
                // are read in that wire order. GetGps.Deserialize is not called here, which means
                // no schema byte sits before these coordinates.
                var gps = new GetGps()
                {
                    Latitude = r.ReadInt32BigEndian(),
                    Longitude = r.ReadInt32BigEndian(),
                    Bearing = r.ReadInt16BigEndian()
                };
                retval.GpsPosition = gps.ToGpsPosition();
                // A raw bearing of 361 is stored as null, and every other value is kept as read.
                retval.Bearing = gps.Bearing != 361 ? gps.Bearing : null;
            }
        }

        [Serializable]
        [AddINotifyPropertyChangedInterface]
        [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
        public class GetGps : IVip16Deserializable
        {
            private const int MaxSupportedVersion = 1;

            public int Latitude { get; set; }
            public int Longitude { get; set; }
            public int Bearing { get; set; }

            /// <summary>
            /// Reads the coordinates in the same layout GetStatus uses, but behind its own schema
            /// byte.
            /// </summary>
            public void Deserialize(BinaryReader r, float version)
            {
                var schemaVersion = r.ReadByte();
                if (schemaVersion > MaxSupportedVersion)
                {
                    throw new Exception($"Bad schema version {schemaVersion}, max supported version is {MaxSupportedVersion}");
                }
                Latitude = r.ReadInt32BigEndian();
                Longitude = r.ReadInt32BigEndian();
                Bearing = r.ReadInt16BigEndian();
            }

            /// <summary>
            /// The integers are millionths of a degree, so 45500000 becomes 45.5. Returns null if
            /// the latitude is outside ±90 or the longitude outside ±180, or if both are zero, so
            /// 0,0 counts as no position.
            /// </summary>
            public GpsPosition ToGpsPosition()
            {
                var gpsPosition = new GpsPosition
                {
                    Latitude = Latitude / 1e6,
                    Longitude = Longitude / 1e6
                };
                if (gpsPosition.Latitude > 90 || gpsPosition.Latitude < -90 ||
                    gpsPosition.Longitude > 180 || gpsPosition.Longitude < -180 ||
                    (Math.Abs(gpsPosition.Latitude) < double.Epsilon && Math.Abs(gpsPosition.Longitude) < double.Epsilon))
                {
                    gpsPosition = null;
                }
                return gpsPosition;
            }
        }


        [Serializable]
        [AddINotifyPropertyChangedInterface]
        [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
        public class GetRadioStats : IVip16Deserializable
        {
            private const int MaxSupportedVersion = 1;

            public UInt32 RequestCount { get; set; }
            public UInt32 ResponseCount { get; set; }
            public UInt32 ByteIn { get; set; }
            public UInt32 ByteOut { get; set; }
            public UInt32 ResponseFailCount { get; set; }
            public UInt32 ResponseSuccessCount { get; set; }
            public UInt32 Retries { get; set; }
            public byte Rssi { get; set; }
            public UInt32 CollisionCount { get; set; }
            public UInt32 TimeoutCount { get; set; }
            public UInt32 NumberOfReqMinute { get; set; }

            /// <summary>
            /// Eleven counters are read in declared order, with Rssi taken as a single byte between
            /// Retries and CollisionCount, so its position must not change.
            /// </summary>
            public void Deserialize(BinaryReader r, float version)
            {
                var schemaVersion = r.ReadByte();
                if (schemaVersion > MaxSupportedVersion)
                {
                    throw new Exception($"Bad schema version {schemaVersion}, max supported version is {MaxSupportedVersion}");
                }
                RequestCount = r.ReadUInt32BigEndian();
                ResponseCount = r.ReadUInt32BigEndian();
                ByteIn = r.ReadUInt32BigEndian();
                ByteOut = r.ReadUInt32BigEndian();
                ResponseFailCount = r.ReadUInt32BigEndian();
                ResponseSuccessCount = r.ReadUInt32BigEndian();
                Retries = r.ReadUInt32BigEndian();
                Rssi = r.ReadByte();
                CollisionCount = r.ReadUInt32BigEndian();
                TimeoutCount = r.ReadUInt32BigEndian();
                NumberOfReqMinute = r.ReadUInt32BigEndian();
            }
        }

        [Serializable]
        [AddINotifyPropertyChangedInterface]
        [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
        public class GetLampStatus : IVip16Deserializable
        {
            private const int MaxSupportedVersion = 1;

            /// <summary>
            /// The initializer gives an empty list before any parsing, and Deserialize replaces it,
            /// so calling it again does not append to earlier entries.
            /// </summary>
            public List<LampStatus> LampStatus { get; set; } = new List<LampStatus>();
            public void Deserialize(BinaryReader r, float version)
            {
                var schemaVersion = r.ReadByte();
                if (schemaVersion > MaxSupportedVersion)
                {
                    throw new Exception($"Bad schema version {schemaVersion}, max supported version is {MaxSupportedVersion}");
                }
                this.LampStatus = new List<LampStatus>();
                // The count is one byte, so at most 255 entries follow; a zero count gives an
                // empty list.
                var count = r.ReadByte();
                for (var i = 0; i < count; ++i)
                {
                    var ls = new LampStatus();
                    ls.Deserialize(r, version);
                    this.LampStatus.Add(ls);
                }
            }
        }

        [Serializable]
        [AddINotifyPropertyChangedInterface]
        [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
        public class LampStatus : IVip16Deserializable
        {
            public LampModel Type { get; set; }
            public CarteTete.LampStatus Status { get; set; }

            /// <summary>
            /// Two bytes per entry, model then status, cast straight to the enums without range
            /// checks, so unknown values pass through as undefined enum members.
            /// </summary>
            public void Deserialize(BinaryReader r, float version)
            {
                Type = (LampModel)r.ReadByte();
                Status = (CarteTete.LampStatus)r.ReadByte();
            }
        }

        [Serializable]
        [AddINotifyPropertyChangedInterface]
        [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
        public class GetHardwareOptions : IVip16Deserializable
        {
            private const int MaxSupportedVersion = 1;

            /// <summary>
            /// Devices stays null until Deserialize runs, unlike GetLampStatus, whose list starts
            /// empty.
            /// </summary>
            public List<HardwareDevice> Devices { get; set; }
            public void Deserialize(BinaryReader r, float version)
            {
                var schemaVersion = r.ReadByte();
                if (schemaVersion > MaxSupportedVersion)
                {
                    throw new Exception($"Bad schema version {schemaVersion}, max supported version is {MaxSupportedVersion}");
                }
                Devices = new List<HardwareDevice>();
                // A one-byte count is followed by that many device records read back to back from
                // the same stream.
                var count = r.ReadByte();
                for (var i = 0; i < count; ++i)
                {
                    var hd = new HardwareDevice();
                    hd.Deserialize(r, version);
                    Devices.Add(hd);
                }
            }
        }

        [Serializable]
        [AddINotifyPropertyChangedInterface]
        [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
        public class HardwareDevice : IVip16Deserializable
        {
            public UInt16 Address { get; set; }
            public bool Present { get; set; }
            public bool Timeout { get; set; }

            /// <summary>
            /// Each record is a 16-bit big-endian address followed by two booleans.
            /// BinaryReader.ReadBoolean reads one byte and treats any nonzero value as true.
            /// </summary>
            public void Deserialize(BinaryReader r, float version)
            {
                Address = r.ReadUInt16BigEndian();
                Present = r.ReadBoolean();
                Timeout = r.ReadBoolean();
            }
        }
    }
}

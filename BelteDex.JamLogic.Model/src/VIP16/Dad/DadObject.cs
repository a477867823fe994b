/*
 * Reads a fixed-layout binary status record into a DadStatus and writes a fixed-layout
 * configuration record. GetStatus.Deserialize expects the reader to be positioned at the record's
 * leading schema byte and consumes fields strictly in order. Config.Serialize writes its own
 * schema byte followed by its fields. Both nested types raise PropertyChanged only when a
 * property's value changes. Their protobuf contracts use ImplicitFields.AllFields, so private
 * backing fields are included.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using BelteDex.Utilities;
using BelteDex.JamLogic.Model.Constants;
using ProtoBuf;
using BelteDex.JamLogic.Model.VIP16.Afad;
using BelteDex.JamLogic.Model.TLD;

namespace BelteDex.JamLogic.Model.VIP16.Dad
{
    [ProtoContract(ImplicitFields = ImplicitFields.AllFields)]
    public class DadObject
    {
        [Serializable]
        [ProtoContract(ImplicitFields = ImplicitFields.AllFields)]
        public class GetStatus : IVip16Deserializable, INotifyPropertyChanged
        {
            /// <summary>
            /// Schema bytes above this value throw. Any lower value, including 0, is read with the
            /// same layout.
            /// </summary>
            private const int MaxSupportedVersion = 1;

            private DadStatus status;

            [field: NonSerialized]
            public event PropertyChangedEventHandler PropertyChanged;

            public DadStatus Status
            {
                get => status;
                set
                {
                    // Assigning a value that Equals the current one raises no notification.
                    if (Equals(status, value)) return;
                    status = value;
                    OnPropertyChanged(new PropertyChangedEventArgs(nameof(Status)));
                }
            }

            /// <summary>
            /// The version argument is never consulted; only the schema byte gates the read. A
            /// stream that ends early makes BinaryReader throw partway, leaving Status partly
            /// filled.
            /// </summary>
            public void Deserialize(BinaryReader r, float version)
            {
                var schemaVersion = r.ReadByte();
                if (schemaVersion > MaxSupportedVersion)
                    throw new Exception($"Bad schema version {schemaVersion}, max supported version is {MaxSupportedVersion}");

                // This assignment raises PropertyChanged for Status once. The member assignments
                // that follow change that instance and do not raise this object's event again.
                Status = new DadStatus();

                var radioBytes = new List<byte>();
                for (var i = 0; i < 8; i++)
                    radioBytes.Add(r.ReadByte());
                Status.TldRadioAddress = radioBytes.ToArray();
                // Serial fields are fixed 10-byte ASCII. A first byte of zero makes the field
                // empty. Otherwise all 10 characters are kept, including any trailing zero
                // padding.
                Status.TldSerialNumber = Encoding.ASCII.GetString(r.ReadBytes(10));
                if (Status.TldSerialNumber[0] == 0)
                    Status.TldSerialNumber = string.Empty;
                radioBytes = new List<byte>();
                for (var i = 0; i < 8; i++)
                    radioBytes.Add(r.ReadByte());
                Status.DadRadioAddress = radioBytes.ToArray();
                Status.DadSerialNumber = Encoding.ASCII.GetString(r.ReadBytes(10));
                if (Status.DadSerialNumber[0] == 0)
                    Status.DadSerialNumber = string.Empty;
                // The alias uses the same 10-byte rule as the serial numbers.
                Status.Alias = Encoding.ASCII.GetString(r.ReadBytes(10));
                if (Status.Alias[0] == 0)
                    Status.Alias = string.Empty;
                Status.Status = (DadUnitStatus)r.ReadInt16BigEndian();
                Status.TldClusterStatus = (TldShortErrorStatus)r.ReadInt32BigEndian();
                Status.Mode = (DadDisplayMode)r.ReadByte();
                // A master-alarm flag in the unit status overrides whatever display mode byte was
                // sent, forcing Error.
                if (Status.Status.HasFlag(DadUnitStatus.TldMasterAlarm))
                    Status.Mode = DadDisplayMode.Error;
                Status.ErrorMode = (TldLightState)r.ReadInt16BigEndian();
                Status.DrivewaySide = (DadDrivewaySide)r.ReadByte();
                Status.RadioChannel = r.ReadByte();
                // BinaryReader reads both offsets as little-endian floats. They are consumed to
                // keep the following fields aligned but are not stored.
                var xOffset = r.ReadSingle();
                var yOffset = r.ReadSingle();
                Status.SysUpTime = r.ReadUInt32BigEndian();

                Status.PowerSource = (PowerSource)r.ReadByte();
                // Each power unit starts with null readings, so a missing or non-positive reading
                // stays null rather than zero.
                Status.BatteryPower = new PowerUnit
                {
                    Voltage = null,
                    Current = null,
                    Type = PowerTypeLogType.Battery
                };
                Status.SolarPower = new PowerUnit
                {
                    Voltage = null,
                    Current = null,
                    Type = PowerTypeLogType.Solar
                };
                Status.LinePower = new PowerUnit
                {
                    Voltage = null,
                    Current = null,
                    Type = PowerTypeLogType.Line
                };

                // Readings arrive as integers in hundredths, so 1250 becomes about 12.5. Voltage
                // is kept only if positive. Current is kept only if both values are positive: 1250
                // with 0 stores the voltage and leaves current null.
                var voltage = r.ReadInt32BigEndian() * 0.01f;
                var current = r.ReadInt32BigEndian() * 0.01f;
                if (voltage > 0)
                    Status.BatteryPower.Voltage = voltage;
                if (voltage > 0 && current > 0)
                    Status.BatteryPower.Current = current;

                // Solar and then line power follow with the same pair layout and rules. Battery,
                // solar, line is the order the stream must have.
                voltage = r.ReadInt32BigEndian() * 0.01f;
                current = r.ReadInt32BigEndian() * 0.01f;
                if (voltage > 0)
                    Status.SolarPower.Voltage = voltage;
                if (voltage > 0 && current > 0)
                    Status.SolarPower.Current = current;

                voltage = r.ReadInt32BigEndian() * 0.01f;
                current = r.ReadInt32BigEndian() * 0.01f;
                if (voltage > 0)
                    Status.LinePower.Voltage = voltage;
                if (voltage > 0 && current > 0)
                    Status.LinePower.Current = current;

                // Object initializers run in order, so latitude, longitude and bearing are read in
                // that sequence. Conversion to a position is left to GetGps.ToGpsPosition.
                var gpsPosition = new AfadObject.GetGps
                {
                    Latitude = r.ReadInt32BigEndian(),
                    Longitude = r.ReadInt32BigEndian(),
                    Bearing = r.ReadInt16BigEndian()
                };
                Status.GpsPosition = gpsPosition.ToGpsPosition();
                // A bearing of 361 is stored as null; any other value, such as 90, is kept as is.
                Status.Bearing = gpsPosition.Bearing != 361 ? gpsPosition.Bearing : null;
            }

            /// <summary>
            /// With no handler attached, the null-conditional call does nothing instead of
            /// throwing.
            /// </summary>
            protected void OnPropertyChanged(PropertyChangedEventArgs eventArgs)
            {
                PropertyChanged?.Invoke(this, eventArgs);
            }
        }

        [Serializable]
        [ProtoContract(ImplicitFields = ImplicitFields.AllFields)]
        public class Config : IVip16Serializable, INotifyPropertyChanged
        {
            private byte drivewaySide;
            private byte radioChannel;
            private string primarySerialNumber;
            private float greenAdaptativeFactor;
            private float redAdaptativeFactor;

            [field: NonSerialized]
            public event PropertyChangedEventHandler PropertyChanged;

            public byte DrivewaySide
            {
                get => drivewaySide;
                set
                {
                    if (drivewaySide == value) return;
                    drivewaySide = value;
                    OnPropertyChanged(new PropertyChangedEventArgs(nameof(DrivewaySide)));
                }
            }

            public byte RadioChannel
            {
                get => radioChannel;
                set
                {
                    if (radioChannel == value) return;
                    radioChannel = value;
                    OnPropertyChanged(new PropertyChangedEventArgs(nameof(RadioChannel)));
                }
            }

            public string PrimarySerialNumber
            {
                get => primarySerialNumber;
                set
                {
                    // Ordinal comparison means only an exact character match suppresses the event.
                    // Setting null over null raises nothing.
                    if (string.Equals(primarySerialNumber, value, StringComparison.Ordinal)) return;
                    primarySerialNumber = value;
                    OnPropertyChanged(new PropertyChangedEventArgs(nameof(PrimarySerialNumber)));
                }
            }

            public float GreenAdaptativeFactor
            {
                get => greenAdaptativeFactor;
                set
                {
                    // Float equality is used, so assigning NaN again still raises, because NaN
                    // never equals itself.
                    if (greenAdaptativeFactor == value) return;
                    greenAdaptativeFactor = value;
                    OnPropertyChanged(new PropertyChangedEventArgs(nameof(GreenAdaptativeFactor)));
                }
            }

            public float RedAdaptativeFactor
            {
                get => redAdaptativeFactor;
                set
                {
                    if (redAdaptativeFactor == value) return;
                    redAdaptativeFactor = value;
                    OnPropertyChanged(new PropertyChangedEventArgs(nameof(RedAdaptativeFactor)));
                }
            }

            /// <summary>
            /// The layout is: schema byte 1, radio channel, driveway side, a 10-byte serial, then
            /// two little-endian floats. Radio channel comes before driveway side here, the reverse
            /// of the status record's order. The version argument is unused.
            /// </summary>
            public void Serialize(BinaryWriter w, float version)
            {
                w.Write((byte)1);
                w.Write(RadioChannel);
                w.Write(DrivewaySide);
                var bytes = new byte[10];
                for (var i = 0; i < 10; i++)
                {
                    // PrimarySerialNumber must be non-null. A 4-character serial fills four bytes
                    // followed by six zeros. Characters past the tenth are dropped, and each char
                    // keeps only its low 8 bits.
                    if (i + 1 <= PrimarySerialNumber.Length)
                    {
                        bytes[i] = (byte)PrimarySerialNumber.ElementAt(i);
                    }
                    else
                    {
                        bytes[i] = 0;
                    }
                }
                w.Write(bytes);
                w.Write(GreenAdaptativeFactor);
                w.Write(RedAdaptativeFactor);
            }

            /// <summary>
            /// Only the setters call this, after their backing field has already changed.
            /// </summary>
            protected void OnPropertyChanged(PropertyChangedEventArgs eventArgs)
            {
                PropertyChanged?.Invoke(this, eventArgs);
            }
        }
    }
}

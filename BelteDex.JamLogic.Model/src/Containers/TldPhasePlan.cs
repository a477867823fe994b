/*
 * Holds a cycle of TldPhase entries, fixed-size timing arrays (4 advance-warning values, 12
 * red-clearance and 12 yellow segments), a Pattern, a driving side, a profile mode and a
 * manual-control flag, each behind a change-notifying setter. Three stored forms exist:
 * protobuf-net members 1 to 8, a JSON string through SerializedData, and a hand-built
 * little-endian binary layout. ToByteArray writes that layout with a 32-bit marker word before
 * each field. Deserialize reads it back in the same order, handing each phase to TldPhase on the
 * shared writer or reader, and FromArray only wraps bytes for Deserialize. Any change to the write
 * order needs the same change to the read order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.TLD;
using Newtonsoft.Json;
using ProtoBuf;
using BelteDex.Utilities;

namespace BelteDex.JamLogic.Model.Containers
{
    [Serializable, ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class TldPhasePlan : ContainerBase
    {
        /// <summary>
        /// Version written into the binary layout. Deserialize accepts values from 1 up to this
        /// one, and only version 2 carries the trailing ProfileMode byte.
        /// </summary>
        private const uint StructureVersion = 2;
        /// <summary>
        /// On read, the cycle section version must equal this value exactly.
        /// </summary>
        private const uint CycleVersion = 1;
        private List<TldPhase> cycle;
        private Pattern pattern;
        private DrivingSide drivingSide;
        private TldProfileMode tldProfileMode;
        private bool isManualControl;
        /// <summary>
        /// Sizes 4, 12 and 12 match the loop bounds in ToByteArray and Deserialize. A replacement
        /// array shorter than that makes both throw IndexOutOfRangeException, and extra elements
        /// are neither written nor read.
        /// </summary>
        private uint[] _advanceWarningTime = new uint[4];
        private uint[] _redClearanceTimeSegments = new uint[12];
        private uint[] _yellowTimeSegments = new uint[12];

        /// <summary>
        /// Starting with an empty Cycle lets ToByteArray write a phase count of 0 without a null
        /// check.
        /// </summary>
        public TldPhasePlan() => this.Cycle = new List<TldPhase>();

        /// <inheritdoc />
        [ProtoIgnore]
        public override ContainerType Type => ContainerType.TldPhasePlan;

        [ProtoMember(1)]
        public List<TldPhase> Cycle
        {
            get => this.cycle;
            set
            {
                if (object.Equals(this.cycle, value))
                    return;
                this.cycle = value;
                SetPropertyRaisePropertyChanged(nameof (Cycle));
            }
        }

        [ProtoMember(2)]
        public Pattern Pattern
        {
            get => this.pattern;
            set
            {
                if (this.pattern == value)
                    return;
                this.pattern = value;
                SetPropertyRaisePropertyChanged(nameof (Pattern));
            }
        }

        [ProtoMember(3)]
        public DrivingSide DrivingSide
        {
            get => this.drivingSide;
            set
            {
                if (this.drivingSide == value)
                    return;
                this.drivingSide = value;
                SetPropertyRaisePropertyChanged(nameof (DrivingSide));
            }
        }

        [ProtoMember(4)]
        public TldProfileMode ProfileMode
        {
            get => this.tldProfileMode;
            set
            {
                if (this.tldProfileMode == value)
                    return;
                this.tldProfileMode = value;
                SetPropertyRaisePropertyChanged(nameof (ProfileMode));
            }
        }

        [ProtoMember(5)]
        public bool IsManualControl
        {
            get => this.isManualControl;
            set
            {
                if (this.isManualControl == value)
                    return;
                this.isManualControl = value;
                SetPropertyRaisePropertyChanged(nameof (IsManualControl));
            }
        }

        /// <summary>
        /// OverwriteList makes protobuf-net replace the preallocated array instead of appending to
        /// its zeros.
        /// </summary>
        [ProtoMember(6, OverwriteList = true)]
        public uint[] AdvanceWarningTime
        {
            get => this._advanceWarningTime;
            set
            {
                if (object.Equals(this._advanceWarningTime, value))
                    return;
                this._advanceWarningTime = value;
                SetPropertyRaisePropertyChanged(nameof (AdvanceWarningTime));
            }
        }

        [ProtoMember(7, OverwriteList = true)]
        public uint[] RedClearanceTimeSegments
        {
            get => this._redClearanceTimeSegments;
            set
            {
                if (object.Equals(this._redClearanceTimeSegments, value))
                    return;
                this._redClearanceTimeSegments = value;
                SetPropertyRaisePropertyChanged(nameof (RedClearanceTimeSegments));
            }
        }

        [ProtoMember(8, OverwriteList = true)]
        public uint[] YellowTimeSegments
        {
            get => this._yellowTimeSegments;
            set
            {
                if (object.Equals(this._yellowTimeSegments, value))
                    return;
                this._yellowTimeSegments = value;
                SetPropertyRaisePropertyChanged(nameof (YellowTimeSegments));
            }
        }

        /// <summary>
        /// Every uint is written as four little-endian bytes. For Name "AB" the output starts with
        /// marker, version 2, marker and length 2 (16 bytes), then one byte per character.
        /// </summary>
        public IEnumerable<byte> ToByteArray()
        {
            MemoryStream ms;
            // ms is declared outside the block so ToArray runs after the using block has flushed
            // and disposed the writer; MemoryStream.ToArray still works on a closed stream.
            using (BinaryWriter binaryWriter = new BinaryWriter(ms = new MemoryStream()))
            {
                binaryWriter.Write(56786U);
                binaryWriter.Write(StructureVersion);
                binaryWriter.Write(56792U);
                binaryWriter.Write((uint) this.Name.Length);
                foreach (char ch in this.Name)
                    binaryWriter.Write(ch);
                binaryWriter.Write(56786U);
                binaryWriter.Write(CycleVersion);
                binaryWriter.Write(56786U);
                binaryWriter.Write((uint) this.Cycle.Count);
                // Each phase writes its own fields into the same writer, so the count written
                // above must equal the number of phases that follow.
                foreach (TldPhase tldPhase in this.Cycle)
                    tldPhase.Serialize(binaryWriter);
                // Each timing value gets its own marker word, and these loop bounds fix the array
                // lengths the reader expects.
                for (int index = 0; index < 4; ++index)
                {
                    binaryWriter.Write(56786U);
                    binaryWriter.Write(this.AdvanceWarningTime[index]);
                }
                for (int index = 0; index < 12; ++index)
                {
                    binaryWriter.Write(56786U);
                    binaryWriter.Write(this.RedClearanceTimeSegments[index]);
                }
                for (int index = 0; index < 12; ++index)
                {
                    binaryWriter.Write(56786U);
                    binaryWriter.Write(this.YellowTimeSegments[index]);
                }
                // A different marker value precedes the two enum fields, and each enum is cast to
                // a single byte.
                binaryWriter.Write(56784U);
                binaryWriter.Write((byte) this.Pattern);
                binaryWriter.Write(56784U);
                binaryWriter.Write((byte) this.ProfileMode);
            }
            return ms.ToArray();
        }

        public void FromArray(IEnumerable<byte> data)
        {
            // A byte[] is used directly; any other sequence is copied into an array first.
            using (BinaryReader br = new BinaryReader(new MemoryStream(data as byte[] ?? System.Linq.Enumerable.ToArray<byte>(data))))
                this.Deserialize(br);
        }

        /// <summary>
        /// Reads the ToByteArray layout from the reader's current position. Data that is too short
        /// ends in EndOfStreamException from BinaryReader. A throw part way through leaves earlier
        /// fields already overwritten; for example, Name is replaced before the cycle version check
        /// runs.
        /// </summary>
        public void Deserialize(BinaryReader br)
        {
            // Marker words are read only to step past them; their values are not compared.
            br.ReadUInt32();
            uint structureVersion;
            if ((structureVersion = br.ReadUInt32()) < 1U || structureVersion > StructureVersion)
                throw new Exception("TldPhasePlan structure version not expected!");
            br.ReadUInt32();
            int nameLength = (int) br.ReadUInt32();
            this.Name = string.Empty;
            // Reads one byte per character and widens it to char, so nameLength 2 consumes exactly
            // two bytes.
            for (int index = 0; index < nameLength; ++index)
                this.Name += ((char) br.ReadByte()).ToString();
            br.ReadUInt32();
            if (br.ReadUInt32() != CycleVersion)
                throw new Exception("Tld Cycle version not expected!");
            // A fresh list drops any phases present before the read instead of appending to them.
            this.Cycle = new List<TldPhase>();
            br.ReadUInt32();
            // Held as a long so the uint count is compared against a long loop counter and cannot
            // wrap at int.MaxValue.
            long phaseCount = br.ReadUInt32();
            for (long index = 0; index < phaseCount; ++index)
            {
                TldPhase tldPhase = new TldPhase();
                tldPhase.Deserialize(br);
                this.Cycle.Add(tldPhase);
            }
            for (int index = 0; index < 4; ++index)
            {
                br.ReadUInt32();
                // The arrays are filled in place, bypassing their setters, so no change
                // notification is raised for the timing properties. Pattern and ProfileMode below
                // do go through their setters.
                this.AdvanceWarningTime[index] = br.ReadUInt32();
            }
            for (int index = 0; index < 12; ++index)
            {
                br.ReadUInt32();
                this.RedClearanceTimeSegments[index] = br.ReadUInt32();
            }
            for (int index = 0; index < 12; ++index)
            {
                br.ReadUInt32();
                this.YellowTimeSegments[index] = br.ReadUInt32();
            }
            br.ReadUInt32();
            this.Pattern = (Pattern) br.ReadByte();
            // Version 1 data ends after Pattern, so reading a version 1 stream leaves ProfileMode
            // with whatever value it had before the call.
            if (structureVersion < 2U)
                return;
            br.ReadUInt32();
            this.ProfileMode = (TldProfileMode) br.ReadByte();
        }

        [ProtoIgnore, JsonIgnore]
        public string SerializedData
        {
            // Serializes the whole plan through EverythingButBaseJsonConverter, in the indented
            // form that the setter compares against.
            get => JsonConvert.SerializeObject(this, Formatting.Indented, new EverythingButBaseJsonConverter());
            set
            {
                // A string identical to the current output is ignored; any other string is
                // populated.
                if (string.Equals(this.SerializedData, value, StringComparison.Ordinal))
                    return;
                JsonSerializerSettings settings = new JsonSerializerSettings();
                // Replace matters for Cycle, because under default handling Json.NET would add the
                // incoming phases to the existing list instead of replacing it.
                settings.ObjectCreationHandling = ObjectCreationHandling.Replace;
                JsonConvert.PopulateObject(value, this, settings);
                SetPropertyRaisePropertyChanged(nameof(SerializedData));
            }
        }
    }
}

using System;
using System.IO;
using ProtoBuf;

namespace BelteDex.JamLogic.Model.TLD
{
    /// <summary>
    /// One phase of a traffic-light controller's cycle: its green, yellow and red clearance times,
    /// the movements that have green, flashing yellow or flashing red (TldMovements flags), and how
    /// the phase is activated.
    /// </summary>
    [Serializable]
    [ProtoContract]
    public class TldPhase
    {
        /// <summary>
        /// The word that precedes every value in the controller's layout, as in TldPhasePlan.
        /// </summary>
        private const uint ValueMarker = 56786U;

        [ProtoMember(1)]
        public uint MinGreen { get; set; }

        [ProtoMember(2, OverwriteList = true)]
        public uint[] MaxGreens { get; set; } = [];

        [ProtoMember(3)]
        public uint Yellow { get; set; }

        [ProtoMember(4)]
        public uint RedClearance { get; set; }

        [ProtoMember(5)]
        public uint MovementsField { get; set; }

        [ProtoMember(6)]
        public uint FlashingYellowMovementsField { get; set; }

        [ProtoMember(7)]
        public uint FlashingRedMovementsField { get; set; }

        [ProtoMember(8)]
        public TldActivationType ActivationType { get; set; }

        /// <summary>
        /// The actuators (detectors, preemptions) that call the phase.
        /// </summary>
        [ProtoMember(9)]
        public TldActuators ActuatorsField { get; set; }

        /// <summary>
        /// Green extension per actuation, in milliseconds.
        /// </summary>
        [ProtoMember(10)]
        public uint Passage { get; set; }

        [ProtoMember(11)]
        public TldPreemptionTimings PreemptionTimings { get; set; }

        /// <summary>
        /// Writes each value after a marker word: min green, the count of max greens and each of
        /// them, yellow, red clearance, the three movement fields and the activation type.
        /// Deserialize reads the same order.
        /// </summary>
        public void Serialize(BinaryWriter w)
        {
            Write(w, MinGreen);
            Write(w, (uint)MaxGreens.Length);
            foreach (var maxGreen in MaxGreens)
                Write(w, maxGreen);
            Write(w, Yellow);
            Write(w, RedClearance);
            Write(w, MovementsField);
            Write(w, FlashingYellowMovementsField);
            Write(w, FlashingRedMovementsField);
            Write(w, (uint)ActivationType);
        }

        public void Deserialize(BinaryReader r)
        {
            MinGreen = Read(r);
            MaxGreens = new uint[Read(r)];
            for (int index = 0; index < MaxGreens.Length; ++index)
                MaxGreens[index] = Read(r);
            Yellow = Read(r);
            RedClearance = Read(r);
            MovementsField = Read(r);
            FlashingYellowMovementsField = Read(r);
            FlashingRedMovementsField = Read(r);
            ActivationType = (TldActivationType)Read(r);
        }

        private static void Write(BinaryWriter w, uint value)
        {
            w.Write(ValueMarker);
            w.Write(value);
        }

        private static uint Read(BinaryReader r)
        {
            r.ReadUInt32();
            return r.ReadUInt32();
        }
    }
}

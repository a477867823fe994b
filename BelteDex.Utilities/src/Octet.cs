/*
 * Holds eight values of independent types as one protobuf message, each property under a fixed
 * field number from 1 to 8.
 */
using System;
using ProtoBuf;

namespace BelteDex.Utilities
{
    /// <summary>
    /// Eight values that travel together, as a protobuf contract.
    /// </summary>
    [Serializable]
    [ProtoContract]
    public class Octet<T1, T2, T3, T4, T5, T6, T7, T8>
    {
        /// <summary>
        /// Protobuf identifies members by these numbers, not by names, so changing one breaks
        /// reading data already written.
        /// </summary>
        [ProtoMember(1)]
        public T1 First { get; set; }

        [ProtoMember(2)]
        public T2 Second { get; set; }

        [ProtoMember(3)]
        public T3 Third { get; set; }

        [ProtoMember(4)]
        public T4 Fourth { get; set; }

        [ProtoMember(5)]
        public T5 Fifth { get; set; }

        [ProtoMember(6)]
        public T6 Sixth { get; set; }

        [ProtoMember(7)]
        public T7 Seventh { get; set; }

        [ProtoMember(8)]
        public T8 Eighth { get; set; }
    }
}

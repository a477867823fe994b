/*
 * Three values carried as one protobuf contract, written under field numbers 1, 2 and 3.
 */
using System;
using ProtoBuf;

namespace BelteDex.Utilities
{
    /// <summary>
    /// Three values that travel together, as a protobuf contract.
    /// </summary>
    [Serializable]
    [ProtoContract]
    public class Triplet<T1, T2, T3>
    {
        public Triplet()
        {
        }

        public Triplet(T1 first, T2 second, T3 third)
        {
            First = first;
            Second = second;
            Third = third;
        }

        /// <summary>
        /// These numbers identify the fields in serialized data, so changing one stops data already
        /// written from being read back.
        /// </summary>
        [ProtoMember(1)]
        public T1 First { get; set; }

        [ProtoMember(2)]
        public T2 Second { get; set; }

        [ProtoMember(3)]
        public T3 Third { get; set; }
    }
}

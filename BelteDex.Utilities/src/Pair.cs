using System;
using System.Collections.Generic;
using ProtoBuf;

namespace BelteDex.Utilities
{
    /// <summary>
    /// Two values that travel together. It is a protobuf contract, so it can be a member of the
    /// wire messages. Equality compares both values, so a setter that checks Equals raises no
    /// change for an equal pair.
    /// </summary>
    [Serializable]
    [ProtoContract]
    public class Pair<T1, T2>
    {
        public Pair()
        {
        }

        public Pair(T1 first, T2 second)
        {
            First = first;
            Second = second;
        }

        [ProtoMember(1)]
        public T1 First { get; set; }

        [ProtoMember(2)]
        public T2 Second { get; set; }

        public override bool Equals(object obj)
        {
            return obj is Pair<T1, T2> other
                   && EqualityComparer<T1>.Default.Equals(First, other.First)
                   && EqualityComparer<T2>.Default.Equals(Second, other.Second);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(First, Second);
        }
    }
}

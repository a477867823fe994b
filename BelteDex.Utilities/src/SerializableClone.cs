using ProtoBuf;

namespace BelteDex.Utilities
{
    public static class SerializableClone
    {
        /// <summary>
        /// Deep copy through a protobuf round trip, so T must be a protobuf contract. Only what
        /// the contract serializes is copied. Null gives null.
        /// </summary>
        public static T Clone<T>(T source)
        {
            return source == null ? default : Serializer.DeepClone(source);
        }
    }
}

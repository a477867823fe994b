using ProtoBuf;

namespace BelteDex.Utilities
{
    public static class SerializableClone
    {
        /// <summary>
        /// Deep copy through a protobuf round trip, so T must be a protobuf contract. Only what
        /// the contract serializes is copied. Null gives null; strings and values (a DateTime held
        /// as object, say) are immutable and come back as they are.
        /// </summary>
        public static T Clone<T>(this T source)
        {
            if (source == null) return default;
            if (source is string || source.GetType().IsValueType) return source;
            return Serializer.DeepClone(source);
        }
    }
}

using System;
using System.Buffers.Binary;
using System.IO;
using System.Text;

namespace BelteDex.Utilities
{
    /// <summary>
    /// Big-endian (network order) reads for the device protocols; BinaryReader itself reads
    /// little-endian.
    /// </summary>
    public static class BinaryReaderExtensions
    {
        public static short ReadInt16BigEndian(this BinaryReader r)
            => BinaryPrimitives.ReadInt16BigEndian(ReadExactly(r, 2));

        public static ushort ReadUInt16BigEndian(this BinaryReader r)
            => BinaryPrimitives.ReadUInt16BigEndian(ReadExactly(r, 2));

        public static int ReadInt32BigEndian(this BinaryReader r)
            => BinaryPrimitives.ReadInt32BigEndian(ReadExactly(r, 4));

        public static uint ReadUInt32BigEndian(this BinaryReader r)
            => BinaryPrimitives.ReadUInt32BigEndian(ReadExactly(r, 4));

        // ReadBytes returns fewer bytes at the end of the stream; a short value is an error, as
        // it is for BinaryReader's own reads.
        private static byte[] ReadExactly(BinaryReader r, int count)
        {
            var bytes = r.ReadBytes(count);
            if (bytes.Length != count)
            {
                throw new EndOfStreamException();
            }

            return bytes;
        }
    }

    /// <summary>
    /// Big-endian (network order) writes for the device protocols.
    /// </summary>
    public static class BinaryWriterExtensions
    {
        public static void WriteInt16BigEndian(this BinaryWriter w, short value)
        {
            Span<byte> bytes = stackalloc byte[2];
            BinaryPrimitives.WriteInt16BigEndian(bytes, value);
            w.Write(bytes);
        }

        public static void WriteUInt16BigEndian(this BinaryWriter w, ushort value)
        {
            Span<byte> bytes = stackalloc byte[2];
            BinaryPrimitives.WriteUInt16BigEndian(bytes, value);
            w.Write(bytes);
        }

        public static void WriteInt32BigEndian(this BinaryWriter w, int value)
        {
            Span<byte> bytes = stackalloc byte[4];
            BinaryPrimitives.WriteInt32BigEndian(bytes, value);
            w.Write(bytes);
        }

        /// <summary>
        /// Writes the characters as ASCII bytes only, with no length prefix (the caller writes
        /// the length). Characters outside ASCII become '?'.
        /// </summary>
        public static void WriteAsciiToBytes(this BinaryWriter w, string value)
        {
            w.Write(Encoding.ASCII.GetBytes(value ?? string.Empty));
        }
    }
}

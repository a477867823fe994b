/*
 * Stores a value as a little-endian 16-bit unsigned integer, converting any convertible input
 * first.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace BelteDex.IndexedIO.Adapters
{
    public class UShortAdapter : IBinaryAdapter
    {
        public void Write(BinaryWriter w, object o)
        {
            // Convert.ToUInt16 throws OverflowException for inputs outside 0 to 65535, such as
            // 70000.
            w.Write(Convert.ToUInt16(o));
        }

        public object Read(BinaryReader r)
        {
            return r.ReadUInt16();
        }

        public int GetLength(object o)
        {
            return Marshal.SizeOf(GetAdapterType());
        }

        public Type GetAdapterType()
        {
            return typeof(System.UInt16);
        }
    }
}

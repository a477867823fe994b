/*
 * Stores a value as a little-endian 64-bit unsigned integer, converting any convertible input
 * first.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace BelteDex.IndexedIO.Adapters
{
    public class ULongAdapter : IBinaryAdapter
    {
        public void Write(BinaryWriter w, object o)
        {
            w.Write(Convert.ToUInt64(o));
        }

        public object Read(BinaryReader r)
        {
            return r.ReadUInt64();
        }

        public int GetLength(object o)
        {
            // Marshal.SizeOf of UInt64 gives a fixed 8 bytes, whatever value is passed.
            return Marshal.SizeOf(GetAdapterType());
        }

        public Type GetAdapterType()
        {
            return typeof(System.UInt64);
        }
    }
}

/*
 * Stores a value as a little-endian 32-bit unsigned integer, converting any convertible input
 * first.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace BelteDex.IndexedIO.Adapters
{
    public class UIntAdapter : IBinaryAdapter
    {
        public void Write(BinaryWriter w, object o)
        {
            // Convert.ToUInt32 throws OverflowException for negative or too-large inputs, such as
            // -1.
            w.Write(Convert.ToUInt32(o));
        }

        public object Read(BinaryReader r)
        {
            return r.ReadUInt32();
        }

        public int GetLength(object o)
        {
            return Marshal.SizeOf(GetAdapterType());
        }

        public Type GetAdapterType()
        {
            return typeof(System.UInt32);
        }
   }
}

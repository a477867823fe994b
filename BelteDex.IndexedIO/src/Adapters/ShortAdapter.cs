/*
 * Stores a value as a little-endian 16-bit signed integer, converting any convertible input first.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace BelteDex.IndexedIO.Adapters
{
    public class ShortAdapter : IBinaryAdapter
    {
        public void Write(BinaryWriter w, object o)
        {
            w.Write(Convert.ToInt16(o));
        }

        public object Read(BinaryReader r)
        {
            return r.ReadInt16();
        }

        public int GetLength(object o)
        {
            // Marshal.SizeOf of Int16 gives a fixed 2 bytes, whatever value is passed.
            return Marshal.SizeOf(GetAdapterType());
        }

        public Type GetAdapterType()
        {
            return typeof(System.Int16);
        }
    }
}

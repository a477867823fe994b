/*
 * Writes and reads a single byte, converting other numeric inputs with Convert.ToByte, which
 * throws OverflowException outside 0 to 255.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace BelteDex.IndexedIO.Adapters
{
    public class ByteAdapter : IBinaryAdapter
    {
        #region IBinaryAdapter Members

        public void Write(BinaryWriter w, object o)
        {
            w.Write(Convert.ToByte(o));
        }

        public object Read(BinaryReader r)
        {
            return r.ReadByte();
        }

        public int GetLength(object o)
        {
            // Marshal.SizeOf(typeof(byte)) is 1, the same count Write emits.
            return Marshal.SizeOf(GetAdapterType());
        }

        public Type GetAdapterType()
        {
            return typeof (byte);
        }
        #endregion
    }
}

/*
 * Writes and reads a signed byte as one byte; Convert.ToSByte throws OverflowException for inputs
 * outside -128 to 127, and GetLength reports 1 via Marshal.SizeOf.
 */
using System;
using System.Runtime.InteropServices;
using System.IO;

namespace BelteDex.IndexedIO.Adapters
{
    public class SByteAdapter : IBinaryAdapter
    {
        #region IBinaryAdapter Members

        public void Write(BinaryWriter w, object o)
        {
            w.Write(Convert.ToSByte(o));
        }

        public object Read(BinaryReader r)
        {
            return r.ReadSByte();
        }

        public int GetLength(object o)
        {
            return Marshal.SizeOf(GetAdapterType());
        }

        public Type GetAdapterType()
        {
            return typeof (sbyte);
        }
        #endregion
    }
}

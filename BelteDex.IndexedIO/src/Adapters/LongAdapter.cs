/*
 * Writes and reads a 64-bit long as 8 bytes, converting other numeric inputs with Convert.ToInt64,
 * which throws OverflowException outside the Int64 range; GetLength returns 8.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace BelteDex.IndexedIO.Adapters
{
    public class LongAdapter : IBinaryAdapter
    {
        #region IBinaryAdapter Members

        public void Write(BinaryWriter w, object o)
        {
            w.Write(Convert.ToInt64(o));
        }

        public object Read(BinaryReader r)
        {
            return r.ReadInt64();
        }

        public int GetLength(object o)
        {
            return Marshal.SizeOf(GetAdapterType());
        }

        public Type GetAdapterType()
        {
            return typeof (long);
        }
        #endregion
    }
}

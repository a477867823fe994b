/*
 * Writes and reads a float as 4 bytes, converting other numeric inputs with Convert.ToSingle;
 * GetLength reports 4 via Marshal.SizeOf, the exact size Write emits.
 */
using System;
using System.Runtime.InteropServices;
using System.IO;

namespace BelteDex.IndexedIO.Adapters
{
    public class FloatAdapter : IBinaryAdapter
    {
        #region IBinaryAdapter Members

        public void Write(BinaryWriter w, object o)
        {
            w.Write(Convert.ToSingle(o));
        }

        public object Read(BinaryReader r)
        {
            return r.ReadSingle();
        }

        public int GetLength(object o)
        {
            return Marshal.SizeOf(GetAdapterType());
        }

        public Type GetAdapterType()
        {
            return typeof (float);
        }
        #endregion
    }
}

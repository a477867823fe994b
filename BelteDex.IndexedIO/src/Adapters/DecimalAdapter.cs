/*
 * Writes and reads a decimal through BinaryWriter's 16-byte decimal encoding, converting other
 * numeric inputs with Convert.ToDecimal first.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace BelteDex.IndexedIO.Adapters
{
    public class DecimalAdapter : IBinaryAdapter
    {
        #region IBinaryAdapter Members

        public void Write(BinaryWriter w, object o)
        {
            w.Write(Convert.ToDecimal(o));
        }

        public object Read(BinaryReader r)
        {
            return r.ReadDecimal();
        }

        public int GetLength(object o)
        {
            // Marshal.SizeOf(typeof(decimal)) is 16, the same count Write emits.
            return Marshal.SizeOf(GetAdapterType());
        }

        public Type GetAdapterType()
        {
            return typeof (decimal);
        }
        #endregion
    }
}

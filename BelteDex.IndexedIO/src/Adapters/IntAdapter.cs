/*
 * Writes and reads a 32-bit int as 4 bytes; Convert.ToInt32 accepts other numeric inputs, rounding
 * fractional ones and throwing OverflowException outside the Int32 range.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace BelteDex.IndexedIO.Adapters
{
    public class IntAdapter : IBinaryAdapter
    {
        #region IBinaryAdapter Members
		public void Write(BinaryWriter w, object o)
        {
            w.Write(Convert.ToInt32(o));
        }

        public object Read(BinaryReader r)
        {
            return r.ReadInt32();
        }

        public int GetLength(object o)
        {
            return Marshal.SizeOf(GetAdapterType());
        }

        public Type GetAdapterType()
        {
            return typeof (int);
        }
        #endregion
    }
}

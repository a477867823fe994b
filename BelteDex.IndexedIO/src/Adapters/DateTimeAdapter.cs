/*
 * Stores a DateTime as its 64-bit tick count; the Kind is not written, so values read back carry
 * DateTimeKind.Unspecified.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace BelteDex.IndexedIO.Adapters
{
    public class DateTimeAdapter : IBinaryAdapter
    {
        #region IBinaryAdapter Implementation
        public void Write(BinaryWriter w, object o)
        {
            // This adapter does no conversion, so null or a boxed value of any other type is
            // rejected here.
            if (!(o is DateTime))
                throw new ArgumentException("Object have to be DateTime type");
            DateTime d = (DateTime) o;
            w.Write(d.Ticks);
        }

        public object Read(BinaryReader r)
        {
            return new DateTime (r.ReadInt64());
        }

        public int GetLength(object o)
        {
            // 8 bytes, the size of the Ticks value Write emits.
            return Marshal.SizeOf(typeof(long));
        }

        public Type GetAdapterType()
        {
            return typeof (DateTime);
        }
        #endregion
    }
}

/*
 * Stores a TimeSpan as its 64-bit tick count, so it round-trips exactly; Read rebuilds it from
 * those ticks.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace BelteDex.IndexedIO.Adapters
{
    public class TimeSpanAdapter : IBinaryAdapter
    {
        public void Write(BinaryWriter w, Object o)
        {
            // No conversion is tried, unlike the numeric adapters; any other boxed type is
            // rejected.
            if (!(o is TimeSpan))
            {
                throw new ArgumentException("Object have to be TimeSpan type");
            }

            TimeSpan ts = (TimeSpan)o;

			w.Write(ts.Ticks);
        }

        public object Read(BinaryReader r)
        {
            return new TimeSpan(r.ReadInt64());
        }

        public int GetLength(object o)
        {
            // Always 8 bytes.
            return Marshal.SizeOf(typeof(long));
        }

        public Type GetAdapterType()
        {
            return typeof(TimeSpan);
        }
    }
}

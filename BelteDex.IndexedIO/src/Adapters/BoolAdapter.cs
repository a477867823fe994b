/*
 * Converts any value to bool and stores it in the single byte that GetLength reports.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace BelteDex.IndexedIO.Adapters
{
    /// <summary>
    /// Stored as one byte by BinaryWriter.
    /// </summary>
    public class BoolAdapter : IBinaryAdapter
    {
        #region IBinaryAdapter Members

        public void Write(BinaryWriter w, object o)
        {
            // Convert.ToBoolean also accepts strings such as "True" and numbers, where nonzero
            // becomes true.
            w.Write(Convert.ToBoolean(o));
        }

        public object Read(BinaryReader r)
        {
            return r.ReadBoolean();
        }

        public int GetLength(object o)
        {
            // sizeof(bool) is 1, which matches the one byte that BinaryWriter writes.
            return sizeof(bool);
        }

        public Type GetAdapterType()
        {
            return typeof (bool);
        }
        #endregion
    }
}

using System;
using System.IO;
using System.Runtime.InteropServices;

namespace BelteDex.IndexedIO.Adapters
{
    /// <summary>
    /// Stored as an 8-byte IEEE double.
    /// </summary>
    public class DoubleAdapter : IBinaryAdapter
    {
        #region IBinaryAdapter Members

        public void Write(BinaryWriter w, object o)
        {
            w.Write(Convert.ToDouble(o));
        }

        public object Read(BinaryReader r)
        {
            return r.ReadDouble();
        }

        /// <summary>
        /// Returns 8.
        /// </summary>
        public int GetLength(object o)
        {
            return Marshal.SizeOf(GetAdapterType());
        }

        public Type GetAdapterType()
        {
            return typeof (double);
        }
        #endregion
    }
}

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
            w.Write(Convert.ToBoolean(o));
        }

        public object Read(BinaryReader r)
        {
            return r.ReadBoolean();
        }

        /// <summary>
        /// Marshal.SizeOf(bool) is 4, so the reported length is larger than the byte actually
        /// written.
        /// </summary>
        public int GetLength(object o)
        {
            return Marshal.SizeOf(GetAdapterType());
        }

        public Type GetAdapterType()
        {
            return typeof (bool);
        }
        #endregion
    }
}

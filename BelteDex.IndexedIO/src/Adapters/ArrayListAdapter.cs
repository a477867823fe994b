/*
 * Serializes a byte list with a count prefix, so that Read knows how many bytes to take back.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace BelteDex.IndexedIO.Adapters
{
    /// <summary>
    /// Reads and writes List&lt;byte&gt; as an int32 count followed by the bytes.
    /// </summary>
    public class ArrayListAdapter : IBinaryAdapter
    {
        #region IBinaryAdapter Implementation
		public void Write(BinaryWriter w, object o)
        {
            List<byte> array = (List<byte>) o;
            w.Write(array.Count);
            w.Write(array.ToArray());
        }

		public object Read(BinaryReader r)
        {
            // ReadBytes returns fewer bytes at the end of the stream, so the list can be shorter
            // than this count.
            int arrSize = r.ReadInt32();
            return new List<byte>(r.ReadBytes(arrSize));
        }

		/// <summary>
		/// Counts only the bytes and not the 4-byte prefix. A 3-byte list reports 3, while Write
		/// emits 7 bytes, and null reports 0.
		/// </summary>
		public int GetLength(object o)
        {
            int len = 0;
            if (o == null) return len;
            len = ((List<byte>)o).Count;
            return len;
        }

		public Type GetAdapterType()
        {
            return typeof (List<byte>);
        }

		#endregion
    }
}

/*
 * Stores a byte array as a 4-byte Int32 length followed by its bytes, so Read knows how many bytes
 * to take back.
 */
using System;
using System.IO;

namespace BelteDex.IndexedIO.Adapters
{
    public class ByteArrayAdapter : IBinaryAdapter
    {
        #region IBinaryAdapter Members

        public void Write(BinaryWriter w, object o)
        {
            byte[] array = (byte[]) o;

            w.Write(array.Length);
            w.Write(array);
        }

        public object Read(BinaryReader r)
        {
            int len = r.ReadInt32();
            return r.ReadBytes(len);
        }

        public int GetLength(object o)
        {
            // Counts only the array's bytes, not the 4-byte length prefix Write also emits; an
            // empty array gives 0 but writes 4 bytes.
            return ((byte[]) o).Length;
        }

        public Type GetAdapterType()
        {
            return typeof (byte[]);
        }
        #endregion
    }
}

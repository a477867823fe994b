/*
 * Stores a char array with a count prefix that Read uses to know how many characters to decode.
 */
using System;
using System.IO;

namespace BelteDex.IndexedIO.Adapters
{
    /// <summary>
    /// Layout is an int32 count followed by the characters encoded by the writer.
    /// </summary>
    public class CharArrayAdapter : IBinaryAdapter
    {
        #region IBinaryAdapter Members

        public void Write(BinaryWriter w, object o)
        {
            char[] array = (char[]) o;

            w.Write(array.Length);
            w.Write(array);
        }

        public object Read(BinaryReader r)
        {
            int len = r.ReadInt32();
            // The count is in characters, not bytes, so ReadChars consumes as many bytes as the
            // encoding needs.
            return r.ReadChars(len);
        }

        public int GetLength(object o)
        {
            // Excludes the 4-byte count, so "abc" reports 3 while Write emits 7 bytes in UTF-8.
            return System.Text.Encoding.UTF8.GetByteCount((char []) o);
        }

        public Type GetAdapterType()
        {
            return typeof (char[]);
        }
        #endregion
    }
}

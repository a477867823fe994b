/*
 * Stores a string as a 4-byte length followed by its UTF-8 bytes, and reads it back after checking
 * that length.
 */
using System;
using System.IO;
using System.Text;

namespace BelteDex.IndexedIO.Adapters
{
    public class StringAdapter : IBinaryAdapter
    {
        public void Write(BinaryWriter w, object o)
        {
            byte[] b = Encoding.UTF8.GetBytes((string)o);
            w.Write(b.Length);
            w.Write(b);
        }

        public object Read(BinaryReader r)
        {
            int len = r.ReadInt32();
            if (len < 0)
            {
                throw new InvalidDataException("String length is negative");
            }
            Stream s = r.BaseStream;
            // Only checked on seekable streams; for example, a length of 10 with 6 bytes left
            // throws.
            if (s.CanSeek && len > s.Length - s.Position)
            {
                throw new EndOfStreamException("String length exceeds remaining data");
            }
            byte[] b = r.ReadBytes(len);
            return Encoding.UTF8.GetString(b);
        }

        public int GetLength(object o)
        {
            // Counts only the UTF-8 payload bytes, not the 4-byte length prefix Write adds.
            return Encoding.UTF8.GetByteCount(o.ToString());
        }

        public Type GetAdapterType()
        {
            return typeof(String);
        }
    }
}

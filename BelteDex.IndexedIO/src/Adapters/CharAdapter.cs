/*
 * Stores one char and sizes it by its UTF-8 byte count.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace BelteDex.IndexedIO.Adapters
{
    /// <summary>
    /// Written using the writer's encoding, so the byte count varies by character.
    /// </summary>
    public class CharAdapter : IBinaryAdapter
    {
        #region IBinaryAdapter Members

        public void Write(BinaryWriter w, object o)
        {
            w.Write(Convert.ToChar(o));
        }

        public object Read(BinaryReader r)
        {
            return r.ReadChar();
        }

        public int GetLength(object o)
        {
            // For example, 'A' gives 1, 'é' gives 2 and '€' gives 3. This matches the bytes
            // written only when the writer uses UTF-8, which is BinaryWriter's default encoding.
            return System.Text.Encoding.UTF8.GetByteCount(new[] { Convert.ToChar(o) });
        }

        public Type GetAdapterType()
        {
            return typeof (char);
        }
        #endregion
    }
}

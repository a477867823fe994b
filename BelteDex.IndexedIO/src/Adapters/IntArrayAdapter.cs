/*
 * Stores an int array as a count followed by the elements, and reads it back into an array of that
 * size.
 */
using System;
using System.IO;

namespace BelteDex.IndexedIO.Adapters
{
    /// <summary>
    /// Layout is an int32 count followed by each element as an int32, for 4 + 4n bytes.
    /// </summary>
    public class IntArrayAdapter : IBinaryAdapter
    {
        #region IBinaryAdapter Members

        public void Write(BinaryWriter w, object o)
        {
            int[] array = (int[]) o;

            w.Write(array.Length);

            foreach (int i in array)
                w.Write(Convert.ToInt32(i));
        }

        public object Read(BinaryReader r)
        {
            // The count read first sizes the array, and a negative count makes the allocation
            // throw OverflowException.
            int[] values = new int[r.ReadInt32()];

            for (int i = 0; i < values.Length; i++)
                values[i] = r.ReadInt32();

            return values;
        }

        public int GetLength(object o)
        {
            // Excludes the 4-byte count prefix, so a 3-element array reports 12 while Write emits
            // 16 bytes.
            return ((int[]) o).Length * sizeof(int);
        }

        public Type GetAdapterType()
        {
            // Returns typeof(Array) rather than typeof(int[]).
            return typeof (Array);
        }

        #endregion
    }
}

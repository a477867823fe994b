/*
 * Describes one index entry: the key hash, the data's byte offset in the data file (Index) and the
 * byte offset of its own record in the index file (IndexPosition).
 */
using System;
using System.Runtime.InteropServices;

namespace BelteDex.IndexedIO
{
    public class FixedLenDataIndex
    {
        public FixedLenDataIndex()
        {
            IndexPosition = 0;
            Index = 0;
            Hash = 0;
        }
        
		public FixedLenDataIndex(int hash, int index, int indexPosition)
        {
            Hash = hash;
            Index = index;
            IndexPosition = indexPosition;
        }

        public int Hash { get; set; }
        public int Index { get; set; }
        public int IndexPosition { get; set; }

        public static int GetFixedLenDataIndexLen()
        {
            // 8 bytes, since only Hash and Index are stored; IndexPosition is rebuilt from the
            // record's place, e.g. the third record sits at 2 × 8 = 16.
            return 2 * Marshal.SizeOf(typeof (int));
        }
    }
}

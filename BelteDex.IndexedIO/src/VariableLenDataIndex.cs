/*
 * Extends the fixed-length index entry with Lenght and Fragmentation fields, both zero by default.
 */
using System.Runtime.InteropServices;

namespace BelteDex.IndexedIO
{
    public class VariableLenDataIndex : FixedLenDataIndex
    {
        public VariableLenDataIndex() : base()
        {
            Fragmentation = 0;
            Lenght = 0;
        }

        public VariableLenDataIndex(int hash, int index, int indexPosition, int lenght, int fragmentation)
            : base(hash, index, indexPosition)
        {
            Lenght = lenght;
            Fragmentation = fragmentation;
        }

        public int Lenght { get; set; }
        public int Fragmentation { get; set; }

        public static int GetVariableLenDataIndexLen()
        {
            // Four ints, 16 bytes, twice the size of a FixedLenDataIndex record.
            return 4 * Marshal.SizeOf(typeof(int));
        }
    }
}

using System.IO;
using System.Text;

namespace BelteDex.Utilities
{
    /// <summary>
    /// A reader of device files: single-byte characters (ASCII headers), with the big-endian reads
    /// of BinaryReaderExtensions.
    /// </summary>
    public class BinaryReaderEx : BinaryReader
    {
        public BinaryReaderEx(Stream input) : base(input, Encoding.ASCII)
        {
        }
    }
}

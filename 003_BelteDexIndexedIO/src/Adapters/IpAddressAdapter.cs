using System;
using System.IO;
using System.Net;
using System.Linq;

namespace BelteDex.IndexedIO.Adapters
{
    /// <summary>
    /// Writes a one-byte length prefix, then the raw address bytes: 4 for IPv4 and 16 for IPv6.
    /// </summary>
    public class IpAddressAdapter : IBinaryAdapter
    {
        #region IBinaryAdapter Members
        public void Write(BinaryWriter w, object o)
        {
            byte[] bytes = ((IPAddress)o).GetAddressBytes();
            w.Write((byte)bytes.Length);
            w.Write(bytes);
        }

        public object Read(BinaryReader r)
        {
            var bytes = r.ReadBytes(r.ReadByte());
            return new IPAddress(bytes);
            
        }

        public int GetLength(object o)
        {
            return ((IPAddress)o).GetAddressBytes().Length;
        }

        public Type GetAdapterType()
        {
            return typeof(IPAddress);
        }

        #endregion
    }
}

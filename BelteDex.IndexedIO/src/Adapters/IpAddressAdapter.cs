/*
 * Stores an IPAddress as its raw address bytes with no length prefix, and GetLength reports that
 * byte count.
 */
using System;
using System.IO;
using System.Net;
using System.Linq;

namespace BelteDex.IndexedIO.Adapters
{
    public class IpAddressAdapter : IBinaryAdapter
    {
        #region IBinaryAdapter Members
        public void Write(BinaryWriter w, object o)
        {
            byte[] bytes = ((IPAddress)o).GetAddressBytes();
            w.Write(bytes);
        }

        public object Read(BinaryReader r)
        {
            // Read always takes exactly four bytes, joins their decimal values with dots and
            // parses that dotted text back into an IPAddress.
            var bytes = r.ReadBytes(4);
            return IPAddress.Parse(String.Join(".", bytes));
            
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

using System;
using System.IO;
using System.Runtime.InteropServices;

namespace BelteDex.IndexedIO.Adapters
{
	public class VersionAdapter : IBinaryAdapter
	{
		public void Write(BinaryWriter w, Object o)
		{
			if(!(o is System.Version))
			{
				throw new ArgumentException("Object have to be Version type");
			}

			System.Version ver = (System.Version)o;

            // This order must match Read, whose constructor arguments are evaluated left to right:
            // Major, Minor, Build, Revision.
            w.Write(ver.Major);
            w.Write(ver.Minor);
            w.Write(ver.Build);
            w.Write(ver.Revision);
		}

		public object Read(BinaryReader r)
		{
			return new System.Version(r.ReadInt32(), r.ReadInt32(), r.ReadInt32(), r.ReadInt32());
		}

		public int GetLength(object o)
		{
			// Four Int32 fields, 4 * 4 = 16 bytes.
			return Marshal.SizeOf(typeof(System.Int32)) * 4;
		}

		public Type GetAdapterType()
		{
			return typeof(System.Version);
		}
	}
}

/*
 * Writes a Version as four Int32 fields and reads them back in the same order, rebuilding it with
 * only as many parts as were defined.
 */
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

            // This order must match the order in which Read reads the fields:
            // Major, Minor, Build, Revision.
            w.Write(ver.Major);
            w.Write(ver.Minor);
            w.Write(ver.Build);
            w.Write(ver.Revision);
		}

		public object Read(BinaryReader r)
		{
			int major = r.ReadInt32();
			int minor = r.ReadInt32();
			int build = r.ReadInt32();
			int revision = r.ReadInt32();
			// Undefined Build and Revision are stored as -1, so 1.2 is written as 1, 2, -1, -1 and
			// comes back here as the two-part 1.2.
			if(build < 0)
			{
				return new System.Version(major, minor);
			}
			// Version rejects negative parts, so a set build with an unset revision needs the
			// three-part constructor.
			if(revision < 0)
			{
				return new System.Version(major, minor, build);
			}
			return new System.Version(major, minor, build, revision);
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

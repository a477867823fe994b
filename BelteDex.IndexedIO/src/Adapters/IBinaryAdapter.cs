/*
 * Contract for converting one value type to and from binary streams.
 */
using System;
using System.IO;

namespace BelteDex.IndexedIO.Adapters
{
	public interface IBinaryAdapter
	{
		void Write(BinaryWriter w, object o);
		object Read(BinaryReader r);
		int GetLength(object o);
		Type GetAdapterType();
	}
}

/*
 * Stores a uint array as a 4-byte element count followed by each element, and reads it back after
 * validating that count.
 */
using System;
using System.IO;

namespace BelteDex.IndexedIO.Adapters
{
	public class UIntArrayAdapter : IBinaryAdapter
	{
		public void Write(BinaryWriter w, object o)
		{
			uint[] arr = (uint[])o;
			w.Write(arr.Length);
			foreach(uint v in arr)
			{
				w.Write(v);
			}
		}

		public object Read(BinaryReader r)
		{
			int count = r.ReadInt32();
			if (count < 0)
			{
				throw new InvalidDataException("Array length is negative");
			}
			Stream s = r.BaseStream;
			// The long cast keeps count times 4 from overflowing; three elements need 12 remaining
			// bytes.
			if (s.CanSeek && (long)count * sizeof(uint) > s.Length - s.Position)
			{
				throw new EndOfStreamException("Array length exceeds remaining data");
			}
			uint[] arr = new uint[count];
			
			for(int i=0; i<arr.Length; i++)
			{
				arr[i] = r.ReadUInt32();
			}
			
			return arr;
		}

		public int GetLength(object o)
		{
			// Excludes the 4-byte count prefix.
			return ((uint[])o).Length * sizeof(uint);
		}

		public Type GetAdapterType()
		{
			return typeof(uint[]);
		}
	}
}

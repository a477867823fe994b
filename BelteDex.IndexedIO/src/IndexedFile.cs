/*
 * Abstract base for hash-keyed storage of one value type: construction picks the IBinaryAdapter
 * for that type from a static table, and subclasses keep Indices and AvailableIndices filled and
 * implement Write, Read and Remove over them.
 */
using System;
using System.Collections.Generic;
using BelteDex.IndexedIO.Adapters;

namespace BelteDex.IndexedIO
{
    public abstract class IndexedFile
    {
        /// <summary>
        /// One table shared by all instances, so each adapter object serves every file of its type;
        /// the shown adapters keep no fields.
        /// </summary>
        protected static Dictionary<Type, IBinaryAdapter> BinAdapters;

        protected IBinaryAdapter Adapter;

        protected Type Type;

        protected List<FixedLenDataIndex> AvailableIndices;

        public Dictionary<int, FixedLenDataIndex> Indices;

        /// <summary>
        /// Byte size of one data slot in FixedLenIndexedFile, compared against the adapter's
        /// GetLength for each written value.
        /// </summary>
        protected int MaxLength;

        static IndexedFile()
		{
            BinAdapters = new Dictionary<Type, IBinaryAdapter>
                              {
                                { typeof(bool), new BoolAdapter() },
                                { typeof(byte), new ByteAdapter() },
                                { typeof (sbyte), new SByteAdapter() },
                                { typeof (byte[]), new ByteArrayAdapter() },
                                { typeof(char), new CharAdapter() },
                                { typeof (char[]), new CharArrayAdapter() },
                                { typeof (decimal), new DecimalAdapter() },
                                { typeof(double), new DoubleAdapter() },
                                { typeof(float), new FloatAdapter() },
                                { typeof(int), new IntAdapter() },
                                { typeof(int[]), new IntArrayAdapter() },
                                { typeof (uint[]), new UIntArrayAdapter() },
                                { typeof (uint), new UIntAdapter() },
                                { typeof (long), new LongAdapter() },
                                { typeof (ulong), new ULongAdapter() },
                                { typeof (short), new ShortAdapter() },
                                { typeof (ushort), new UShortAdapter() },
                                { typeof (string), new StringAdapter() },
                                { typeof(List<byte>), new ArrayListAdapter() },
                                { typeof(System.Net.IPAddress), new IpAddressAdapter() },
                              };
		}

		/// <summary>
		/// Leaves Type, Adapter and MaxLength at their defaults and FileName empty.
		/// </summary>
		protected IndexedFile()
        {
            FileName = String.Empty;
        }

		protected IndexedFile(Type type, int maxLength, string fileName)
        {
            Type = type;
            MaxLength = maxLength;
            FileName = fileName;
            // A type with no entry in BinAdapters makes this indexer throw KeyNotFoundException,
            // so only listed types can be stored.
            Adapter = BinAdapters[type];
        }

		/// <summary>
		/// Both collections stay null until Initialize runs again, so Write, Read or Remove in
		/// between fail with NullReferenceException.
		/// </summary>
		public void Uninitialize()
        {
            AvailableIndices = null;
            Indices = null;
        }

		public string FileName { get; protected set; }

		public abstract void Write(int hash, object o);
        public abstract object Read(int hash);
        public abstract void Remove(int hash);
    }
}

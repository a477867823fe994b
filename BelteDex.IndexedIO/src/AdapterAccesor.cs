/*
 * Resolves a runtime Type to a shared IBinaryAdapter through one static dictionary that is filled
 * once, when the class is first used, and only read afterwards. Matching is by exact Type
 * identity, so a subclass, an array of another element type, or a List of anything but byte has no
 * entry. Each adapter instance is created once and handed to every caller that asks for its key,
 * so callers share it. The indexed-file classes in this document do not call this lookup:
 * IndexedFile builds its own smaller table in its static constructor, so registering an adapter
 * here does not make it usable by those files.
 */
using System.Collections.Generic;
using BelteDex.IndexedIO.Adapters;
using System;

namespace BelteDex.IndexedIO
{
    /// <summary>
    /// Static lookup from a CLR type to the adapter that reads and writes it in binary form.
    /// </summary>
    public class AdapterAccesor
    {
        /// <summary>
        /// Throws KeyNotFoundException for any type not listed below; there is no fallback adapter.
        /// </summary>
        public static IBinaryAdapter GetAdapter(Type type)
        {
            // The Dictionary indexer throws ArgumentNullException when type is null. Repeated
            // calls with the same key return the same instance, so GetAdapter(typeof(int)) twice
            // yields one IntAdapter, while typeof(int) and typeof(int?) yield two distinct
            // IntAdapter objects. The nullable keys are reached only when a caller passes a
            // declared type such as typeof(int?), since GetType on a boxed value never returns a
            // nullable type.
            return BinAdapters[type];
        }

		#region Data

        /// <summary>
        /// Each nullable type maps to a new instance of the same adapter as its underlying type,
        /// because a boxed nullable with a value boxes as the plain value.
        /// </summary>
        static readonly Dictionary<Type, IBinaryAdapter> BinAdapters = new Dictionary<Type, IBinaryAdapter>
                                                            {
                                                                { typeof(bool), new BoolAdapter() },
                                                                { typeof(bool?), new BoolAdapter() },
                                                                { typeof(byte), new ByteAdapter() },
                                                                { typeof(byte?), new ByteAdapter() },
                                                                { typeof(sbyte), new SByteAdapter() },
                                                                { typeof(sbyte?), new SByteAdapter() },
                                                                { typeof(char), new CharAdapter() },
                                                                { typeof(char?), new CharAdapter() },
                                                                { typeof(decimal), new DecimalAdapter() },
                                                                { typeof(decimal?), new DecimalAdapter() },
                                                                { typeof(double), new DoubleAdapter() },
                                                                { typeof(double?), new DoubleAdapter() },
                                                                { typeof(float), new FloatAdapter() },
                                                                { typeof(float?), new FloatAdapter() },
                                                                { typeof(int), new IntAdapter() },
                                                                { typeof(int?), new IntAdapter() },
                                                                { typeof(uint), new UIntAdapter() },
                                                                { typeof(uint?), new UIntAdapter() },
                                                                { typeof(long), new LongAdapter() },
                                                                { typeof(long?), new LongAdapter() },
                                                                { typeof(ulong), new ULongAdapter() },
                                                                { typeof(ulong?), new ULongAdapter() },
                                                                { typeof(short), new ShortAdapter() },
                                                                { typeof(short?), new ShortAdapter() },
                                                                { typeof(ushort), new UShortAdapter() },
                                                                { typeof(ushort?), new UShortAdapter() },
                                                                { typeof(string), new StringAdapter() },
                                                                { typeof(int[]), new IntArrayAdapter() },
                                                                { typeof(uint[]), new UIntArrayAdapter() },
                                                                { typeof(byte[]), new ByteArrayAdapter() },
                                                                { typeof(char[]), new CharArrayAdapter() },
                                                                { typeof(List<byte>), new ArrayListAdapter() },
                                                                { typeof(System.Net.IPAddress), new IpAddressAdapter() },
                                                                { typeof(DateTime), new DateTimeAdapter() },
                                                                { typeof(DateTime?), new DateTimeAdapter() },
                                                                { typeof(TimeSpan), new TimeSpanAdapter() },
                                                                { typeof(TimeSpan?), new TimeSpanAdapter() }
                                                            };
        #endregion
    }

}

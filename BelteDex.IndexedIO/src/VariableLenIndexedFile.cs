/*
 * Stores values of varying size in the .bin file and mirrors each slot in a 16-byte .idx entry
 * holding hash, data offset, length and fragmentation as int32s. Indices and AvailableIndices hold
 * these entries in memory, typed as FixedLenDataIndex but created as VariableLenDataIndex, and
 * Write casts them back. Write overwrites the key's slot if the value fits, else takes the first
 * free slot big enough, else appends to both files; Remove marks the entry -1 and moves it to the
 * free list. Initialize, which the constructor calls, must have run, because the other methods
 * dereference both maps. One ReaderWriterLock lets reads share access and serializes everything
 * else.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using BelteDex.IndexedIO.Adapters;
using System.IO;

namespace BelteDex.IndexedIO
{
    /// <summary>
    /// Variable-size records in FileName.bin with 16-byte entries in FileName.idx. A slot's
    /// capacity is Lenght + Fragmentation.
    /// </summary>
    public class VariableLenIndexedFile : IndexedFile
    {
        private readonly ReaderWriterLock _rwl = new ReaderWriterLock();

        public VariableLenIndexedFile() { }

        public VariableLenIndexedFile(Type type, int maxLength, string fileName)
            : base(type, maxLength, fileName)
        {
			Initialize();
        }

        public void Initialize()
        {
            _rwl.AcquireWriterLock(-1);
            // The throw is outside the try, so the lock is released by hand before it.
            if (FileName.Length == 0)
            {
                _rwl.ReleaseWriterLock();
                throw new InvalidOperationException("Cannot initialize with an empty file name!");
            }

            FileStream tempStream = null;
            try
            {
            // If opening the .idx file then fails, both maps stay null and every later call throws
            // until Initialize succeeds.
            Uninitialize();
            tempStream = File.Open(FileName + ".idx", FileMode.OpenOrCreate, FileAccess.Read
                                              , FileShare.Read);

            int size = VariableLenDataIndex.GetVariableLenDataIndexLen();

            // For example, a 48-byte .idx gives 48 / 16 = 3 entries, and a trailing partial entry
            // is dropped.
            int cnt = Convert.ToInt32(tempStream.Length) / size;

            BinaryReader r = new BinaryReader(tempStream);
            AvailableIndices = new List<FixedLenDataIndex>();
            Indices = new Dictionary<int, FixedLenDataIndex>(cnt);
            for (int i = 0; i < cnt; i++)
            {
                int hash = r.ReadInt32();
                int index = r.ReadInt32();
                int lenght = r.ReadInt32();
                int fragmentation = r.ReadInt32();
                // The entry's byte offset inside .idx, which in-place rewrites and Remove seek to.
                int position = i * size;

                // A duplicate hash in the file makes Dictionary.Add throw; the finally block still
                // closes the stream and releases the lock. A free entry folds fragmentation into
                // length, so length 10 with fragmentation 2 loads as length 12 with fragmentation
                // 0, which keeps the same capacity.
                if (hash != -1)
                    Indices.Add(hash, new VariableLenDataIndex (hash, index, position, lenght, fragmentation));
                else
                    AvailableIndices.Add (new VariableLenDataIndex (hash, index, position, lenght + fragmentation, 0));
            }
            r.Close();
            }
            finally
            {
                if (tempStream != null) tempStream.Close();
                _rwl.ReleaseWriterLock();
            }
        }

        public override void Write(int hash, object o)
        {
            VariableLenDataIndex index = null;
            bool added = false;
            _rwl.AcquireWriterLock(-1);
            FileStream tempStream = null;
            FileStream tempStreamIndx = null;
            try
            {
            tempStream = File.Open(FileName + ".bin", FileMode.OpenOrCreate, FileAccess.ReadWrite);
            tempStreamIndx = File.Open(FileName + ".idx", FileMode.OpenOrCreate, FileAccess.ReadWrite);
            // This is the adapter's length, the number of bytes it writes after any count prefix.
            int size = Adapter.GetLength(o);

            if (Indices.ContainsKey(hash))
            {
                index = (VariableLenDataIndex) Indices[hash];
                // If the value no longer fits, the old slot is freed and the value is written
                // again. The writer lock is reentrant for the same thread.
                if (index.Lenght + index.Fragmentation < size)
                {
                    // Both streams are closed before recursing, because File.Open without a
                    // FileShare argument shares nothing, and Remove and the nested Write reopen
                    // these files.
                    tempStream.Close();
                    tempStreamIndx.Close();
                    Remove(hash);
                    // The freed slot keeps its too-small capacity, so the nested call skips it and
                    // takes another free slot or appends.
                    Write(hash, o);
                    return;
                }
                tempStream.Seek(index.Index, SeekOrigin.Begin);
                tempStreamIndx.Seek(index.IndexPosition, SeekOrigin.Begin);
            }
            else
            {
                if (AvailableIndices.Count > 0)
                {
                    // First-fit search: the first free slot with enough capacity is taken.
                    for (int i = 0; i < AvailableIndices.Count && index == null; i++)
                    {
                        VariableLenDataIndex current = (VariableLenDataIndex) AvailableIndices[i];
                        // For example, with free capacities 4, 12 and 20 and size 10, the slot
                        // with capacity 12 is taken. The loop condition index == null ends the
                        // loop right after RemoveAt, so the shifted list is not iterated further.
                        if (current.Lenght + current.Fragmentation >= size)
                        {
                            AvailableIndices.RemoveAt(i);
                            index = current;
                        }
                    }

                    if (index != null)
                    {
                        // A reused slot keeps its data offset and its .idx position, and only its
                        // hash and sizes change below.
                        index.Hash = hash;
                        Indices.Add(hash, index);
                        tempStream.Seek(index.Index, SeekOrigin.Begin);
                        tempStreamIndx.Seek(index.IndexPosition, SeekOrigin.Begin);
                    }
                    else
                        added = true;
                }
                else
                    added = true;
            }

            if (added)
            {
                tempStream.Seek(0, SeekOrigin.End);
                tempStreamIndx.Seek(0, SeekOrigin.End);

                // The current file lengths become the new offsets, and Convert.ToInt32 throws once
                // a file passes int.MaxValue bytes. Fragmentation starts at 0, so an appended
                // slot's capacity is exactly the value's length.
                index = new VariableLenDataIndex(hash, Convert.ToInt32(tempStream.Length),
                    Convert.ToInt32(tempStreamIndx.Length), Adapter.GetLength(o), 0);

                Indices.Add(hash, index);
            }
            else
            {
                // Keeps capacity constant. For example, length 10 and fragmentation 2 rewritten
                // with size 7 gives fragmentation 5.
                if (index.Lenght > size)
                    index.Fragmentation = index.Fragmentation + (index.Lenght - size);
                else
                    if (index.Lenght < size)
                        index.Fragmentation = index.Fragmentation - (size - index.Lenght);

                index.Lenght = size;
            }

            // The .idx entry is rewritten in full, either in place or appended, before the data is
            // written.
            BinaryWriter wIdx = new BinaryWriter(tempStreamIndx);
            // These four int32s follow the order that Initialize reads, so each entry stays
            // exactly 16 bytes.
            wIdx.Write(index.Hash);
            wIdx.Write(index.Index);
            wIdx.Write(index.Lenght);
            wIdx.Write(index.Fragmentation);
            // Closing the BinaryWriter also closes tempStreamIndx, so the later Close in finally
            // does nothing more.
            wIdx.Close();

            BinaryWriter w = new BinaryWriter(tempStream);
            // In-place and reused writes are not padded, so old bytes past the new value remain in
            // .bin, and fragmentation accounts for them.
            Adapter.Write(w, o);
            w.Close();
            }
            finally
            {
                if (tempStream != null) tempStream.Close();
                if (tempStreamIndx != null) tempStreamIndx.Close();
                _rwl.ReleaseWriterLock();
            }
        }

        /// <summary>
        /// Returns null for an absent key. The reader lock and FileShare.Read let several reads run
        /// at once.
        /// </summary>
        public override object Read(int hash)
        {
            object o = null;
            FileStream tempStream = null;
            _rwl.AcquireReaderLock(-1);
            try
            {
            if (Indices.ContainsKey(hash))
            {
                FixedLenDataIndex index = Indices[hash];
                tempStream = File.Open(FileName + ".bin", FileMode.OpenOrCreate, FileAccess.Read
                                                 , FileShare.Read);

                tempStream.Seek(index.Index, SeekOrigin.Begin);
                BinaryReader r = new BinaryReader(tempStream);
                o = Adapter.Read(r);
                r.Close();
            }
            }
            finally
            {
                if (tempStream != null) tempStream.Close();
                _rwl.ReleaseReaderLock();
            }
            return o;
        }

        /// <summary>
        /// Only the hash in the entry is set to -1. The stored length and fragmentation stay, so
        /// Initialize can recover the slot's capacity.
        /// </summary>
        public override void Remove(int hash)
        {
            // An unknown hash leaves both the files and the maps untouched.
            _rwl.AcquireWriterLock(-1);
            try
            {
            if (Indices.ContainsKey(hash))
            {
                FixedLenDataIndex index = Indices[hash];

                FileStream tempStreamIndx = File.Open(FileName + ".idx", FileMode.OpenOrCreate, FileAccess.ReadWrite);
                tempStreamIndx.Seek(index.IndexPosition, SeekOrigin.Begin);
                BinaryWriter w = new BinaryWriter(tempStreamIndx);
                w.Write(-1);
                w.Close();

                Indices.Remove(hash);
                index.Hash = -1;
                // Unlike the entries that Initialize loads, this one keeps its separate length and
                // fragmentation, but their sum, which is the capacity that Write checks, is the
                // same.
                AvailableIndices.Add(index);
            }
            }
            finally
            {
                _rwl.ReleaseWriterLock();
            }
        }
    }
}

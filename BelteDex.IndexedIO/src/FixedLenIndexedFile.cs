/*
 * Stores values of one type in fixed-size slots in FileName + ".bin", while FileName + ".idx"
 * holds an 8-byte record per slot: the key hash and the slot's data offset. Initialize must run
 * before Write, Read or Remove, since it loads the index file into Indices for live keys and
 * AvailableIndices for freed slots. Write reuses a key's slot, else takes a freed one, else
 * appends a slot padded to MaxLength; Remove marks a record free with hash -1. Every operation
 * holds the instance's ReaderWriterLock and opens the files anew.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using BelteDex.IndexedIO.Adapters;
using System.IO;

namespace BelteDex.IndexedIO
{
    public class FixedLenIndexedFile : IndexedFile
    {
        /// <summary>
        /// Keeps writers apart from each other and from readers, while several Read calls may run
        /// at once.
        /// </summary>
        private readonly ReaderWriterLock _rwl = new ReaderWriterLock();

        /// <summary>
        /// FileName stays empty from the base constructor, so Initialize refuses to run on such an
        /// instance.
        /// </summary>
        public FixedLenIndexedFile() { }

        public FixedLenIndexedFile(Type type, int maxLength, string fileName)
            : base(type, maxLength, fileName)
        {
			Initialize();
        }

        public void Initialize()
        {
            // The empty-name check sits before the try, so the lock is released by hand before
            // throwing.
            _rwl.AcquireWriterLock(-1);
            if (FileName.Length == 0)
            {
                _rwl.ReleaseWriterLock();
                throw new InvalidOperationException("Cannot initialize with an empty file name!");
            }

            try
            {
            // Drops any previously loaded maps so a repeated Initialize rebuilds them from disk.
            Uninitialize();
            using (FileStream tempStream = File.Open(FileName + ".idx", FileMode.OpenOrCreate, FileAccess.Read
                                                     , FileShare.Read))
            {
                int size = FixedLenDataIndex.GetFixedLenDataIndexLen();

                // Integer division ignores a trailing partial record, e.g. a 20-byte index file
                // yields 2 records.
                int cnt = Convert.ToInt32(tempStream.Length) / size;

                BinaryReader r = new BinaryReader(tempStream);
                AvailableIndices = new List<FixedLenDataIndex>();
                Indices = new Dictionary<int, FixedLenDataIndex>(cnt);
                for (int i = 0; i < cnt; i++)
                {
                    int hash = r.ReadInt32();
                    int index = r.ReadInt32();
                    int position = i * size;

                    // -1 is the free-slot marker Remove writes; a duplicate live hash makes
                    // Dictionary.Add throw, and the finally still releases the lock.
                    if (hash != -1)
                        Indices.Add(hash, new FixedLenDataIndex(hash, index, position));
                    else
                        AvailableIndices.Add(new FixedLenDataIndex(hash, index, position));
                }
            }
            }
            finally
            {
                _rwl.ReleaseWriterLock();
            }
        }

        public override void Write(int hash, object o)
        {
            bool added = false;
            _rwl.AcquireWriterLock(-1);
            try
            {
            // A value longer than MaxLength would spill into the next slot, so its old slot is
            // freed and it is appended, as a free slot is too short too.
            bool tooLong = Adapter.GetLength(o) > MaxLength;
            // ReaderWriterLock lets the thread already holding the writer lock take it again, so
            // this nested Remove does not block; afterwards the hash is gone from Indices and
            // falls to the append branch.
            if (tooLong && Indices.ContainsKey(hash))
                Remove(hash);
            using (FileStream tempStream = File.Open(FileName + ".bin", FileMode.OpenOrCreate, FileAccess.ReadWrite))
            {
                FixedLenDataIndex index;
                if (Indices.ContainsKey(hash))
                {
                    index = Indices[hash];
                    // Overwrites in place with no padding, so bytes past the new value keep
                    // whatever the slot held before.
                    tempStream.Seek(index.Index, SeekOrigin.Begin);
                }
                else
                {
                    if (AvailableIndices.Count > 0 && !tooLong)
                    {
                        // Free slots are reused in the order they were freed; only the hash field
                        // of the slot's index record is rewritten, since its data offset stays the
                        // same.
                        index = AvailableIndices[0];
                        AvailableIndices.RemoveAt(0);
                        index.Hash = hash;
                        Indices.Add(hash, index);
                        tempStream.Seek(index.Index, SeekOrigin.Begin);
                        using (FileStream tempStreamIdx = File.Open(FileName + ".idx", FileMode.OpenOrCreate))
                        {
                            tempStreamIdx.Seek(index.IndexPosition, SeekOrigin.Begin);
                            BinaryWriter wIdx = new BinaryWriter(tempStreamIdx);
                            wIdx.Write(hash);
                            wIdx.Close();
                        }
                    }
                    else
                    {
                        added = true;
                        using (FileStream tempStreamIndx = File.Open(FileName + ".idx", FileMode.OpenOrCreate))
                        {
                            // Both offsets come from the file ends before anything is written, so
                            // the new slot starts at the current data length and its record at the
                            // current index length.
                            tempStream.Seek(0, SeekOrigin.End);
                            tempStreamIndx.Seek(0, SeekOrigin.End);

                            index = new FixedLenDataIndex(hash, Convert.ToInt32(tempStream.Length), Convert.ToInt32(tempStreamIndx.Length));

                            Indices.Add(hash, index);
                            BinaryWriter wIdx = new BinaryWriter(tempStreamIndx);
                            wIdx.Write(hash);
                            wIdx.Write(index.Index);
                            wIdx.Close();
                        }
                    }
                }

                BinaryWriter w = new BinaryWriter(tempStream);
                Adapter.Write(w, o);
                if (added)
                {
                    // Only appended slots are padded to MaxLength, e.g. MaxLength 16 and a 4-byte
                    // int leave 12 zero bytes; a longer value gives a negative count and no
                    // padding.
                    int len = MaxLength - Adapter.GetLength(o);
                    while (len-- > 0)
                        w.Write((byte)0);
                }
            }
            }
            finally
            {
                _rwl.ReleaseWriterLock();
            }
        }

        public override object Read(int hash)
        {
            object o = null;
            _rwl.AcquireReaderLock(-1);
            try
            {
            // An unknown hash returns null rather than throwing.
            if (Indices.ContainsKey(hash))
            {
                FixedLenDataIndex index = Indices[hash];
                using (FileStream tempStream = File.Open(FileName + ".bin", FileMode.OpenOrCreate, FileAccess.Read, FileShare.Read))
                {
                    tempStream.Seek(index.Index, SeekOrigin.Begin);
                    BinaryReader r = new BinaryReader(tempStream);
                    // The adapter reads back the value's own size, so only the slot offset is
                    // needed, not MaxLength.
                    o = Adapter.Read(r);
                    r.Close();
                }
            }
            }
            finally
            {
                _rwl.ReleaseReaderLock();
            }
            return o;
        }

        public override void Remove(int hash)
        {
            _rwl.AcquireWriterLock(-1);
            try
            {
            // Removing an unknown hash does nothing.
            if (Indices.ContainsKey(hash))
            {
                FixedLenDataIndex index = Indices[hash];

                using (FileStream tempStreamIndx = File.Open(FileName + ".idx", FileMode.OpenOrCreate, FileAccess.ReadWrite))
                {
                    // Overwrites just the record's hash field with -1; the data bytes and stored
                    // offset stay, so Write can hand the slot to another key later.
                    tempStreamIndx.Seek(index.IndexPosition, SeekOrigin.Begin);
                    BinaryWriter w = new BinaryWriter(tempStreamIndx);
                    w.Write(-1);
                }

                Indices.Remove(hash);
                index.Hash = -1;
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

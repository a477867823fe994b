/*
 * Exercises the fixed-length and variable-length indexed files, which store values of a given type
 * under integer keys. Each test writes, overwrites, removes and reads values. It then opens a
 * second instance on the same file name to check what was persisted: slot reuse after removal,
 * values that outgrow their slot, and several value types.
 */
using System.Collections.Generic;
using System.IO;
using BelteDex.IndexedIO;

namespace BelteDex.Tests.IndexedIO
{
    public class IndexedFileTests : IDisposable
    {
        /// <summary>
        /// xUnit creates one instance per test, so every test gets a fresh directory and its files
        /// never clash with another test's.
        /// </summary>
        private readonly string _dir = Directory.CreateTempSubdirectory("indexedio").FullName;

        public void Dispose() => Directory.Delete(_dir, true);

        private string FileName(string name) => Path.Combine(_dir, name);

        [Fact]
        public void FixedLengthFileWritesReadsOverwritesRemovesAndReopens()
        {
            // Slots hold up to 16 bytes here, so the four-int array written to key 1 below fills
            // its slot exactly.
            var f = new FixedLenIndexedFile(typeof(int[]), 16, FileName("fixed"));
            f.Write(1, new[] { 1 });
            f.Write(2, new[] { 2, 2 });
            // A longer array, still within MaxLength bytes, must not spill into record 2.
            f.Write(1, new[] { 1, 1, 1, 1 });
            Assert.Equal(new[] { 1, 1, 1, 1 }, f.Read(1));
            Assert.Equal(new[] { 2, 2 }, f.Read(2));

            f.Remove(1);
            Assert.Null(f.Read(1));
            f.Write(3, new[] { 3 });

            // A second instance on the same name reads only what reached disk. Key 99 was never
            // written and reads as null.
            var reopened = new FixedLenIndexedFile(typeof(int[]), 16, FileName("fixed"));
            Assert.Equal(new[] { 3 }, reopened.Read(3));
            Assert.Equal(new[] { 2, 2 }, reopened.Read(2));
            Assert.Null(reopened.Read(99));
            // The removed record's slot was reused, so the data file did not grow.
            Assert.Equal(2 * (4 + 16), new FileInfo(FileName("fixed") + ".bin").Length);
        }

        [Fact]
        public void FixedLengthValueLongerThanMaxLengthDoesNotSpillIntoTheNextRecord()
        {
            // With 8-byte slots, a three-int array (12 bytes of values) does not fit. This test
            // checks that the long values survive intact and that key 2's neighbouring record is
            // unharmed.
            var f = new FixedLenIndexedFile(typeof(int[]), 8, FileName("long"));
            f.Write(1, new[] { 1 });
            f.Write(2, new[] { 2 });
            f.Write(1, new[] { 7, 8, 9 });
            f.Write(3, new[] { 4, 5, 6 });   // key 1's old slot is free but too short

            var reopened = new FixedLenIndexedFile(typeof(int[]), 8, FileName("long"));
            Assert.Equal(new[] { 7, 8, 9 }, reopened.Read(1));
            Assert.Equal(new[] { 2 }, reopened.Read(2));
            Assert.Equal(new[] { 4, 5, 6 }, reopened.Read(3));
        }

        [Fact]
        public void VariableLengthFileKeepsNeighboursWhenValuesChangeSize()
        {
            var f = new VariableLenIndexedFile(typeof(string), 0, FileName("var"));
            f.Write(1, "aaaa");
            f.Write(2, "next");
            f.Write(1, "éééé");   // same characters, twice the bytes: moved, not written over "next"
            f.Write(3, "x");
            f.Remove(3);
            f.Write(4, "y");      // reuses the freed slot
            f.Write(1, "é");      // shrinks in place

            // After reopening, key 1 holds the shrunk value, key 2 was not overwritten when key 1
            // grew, and removed key 3 reads as null.
            var reopened = new VariableLenIndexedFile(typeof(string), 0, FileName("var"));
            Assert.Equal("é", reopened.Read(1));
            Assert.Equal("next", reopened.Read(2));
            Assert.Null(reopened.Read(3));
            Assert.Equal("y", reopened.Read(4));
        }

        /// <summary>
        /// Each row gives a type and two distinct values of it. The char row uses a non-ASCII
        /// character so multi-byte encoding is covered.
        /// </summary>
        public static IEnumerable<object[]> TypedValues() => new[]
        {
            new object[] { typeof(List<byte>), new List<byte> { 1, 2, 3 }, new List<byte> { 9 } },
            new object[] { typeof(char), 'a', 'é' },
        };

        [Theory]
        [MemberData(nameof(TypedValues))]
        public void TableTypesRoundTripInBothFileKinds(Type type, object first, object second)
        {
            // The type name goes into the file name, so every theory row and file kind gets its
            // own file.
            IndexedFile[] files = { new FixedLenIndexedFile(type, 16, FileName("f" + type.Name)), new VariableLenIndexedFile(type, 0, FileName("v" + type.Name)) };
            foreach (var f in files)
            {
                f.Write(1, first);
                f.Write(2, second);
                // Overwriting key 1 with the second value and then back to the first checks that a
                // rewrite leaves no trace of the earlier value.
                f.Write(1, second);
                f.Write(1, first);
                Assert.Equal(first, f.Read(1));
                Assert.Equal(second, f.Read(2));
            }
        }
    }
}

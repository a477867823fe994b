/*
 * Keeps a process-wide registry of fonts keyed by font number, loaded from a Fonts.bin index. Each
 * record in the index is four Int32 values (number, height, line spacing, char spacing) followed
 * by a string name. Registered fonts read glyphs lazily from their own indexed character file and
 * cache them, and the static GetCharacter looks up the font first and then the glyph. The static
 * constructor loads from the application's Data/Fonts folder. The two stream constructors clear
 * and reload the shared registry, so building one replaces the fonts seen by every caller. Glyph
 * lookups and cache replacement lock on one shared object.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using BelteDex.IndexedIO;
using BelteDex.JamLogic.MultiEngine.Constants;

namespace BelteDex.JamLogic.MultiEngine.Buffers
{
    public class FontBuffer
    {
        /// <summary>
        /// A repeated font number in the index makes Dictionary.Add throw while loading.
        /// </summary>
        private static readonly Dictionary<Int32, FontBuffer> Fonts = new Dictionary<int, FontBuffer>();

        /// <summary>
        /// A single lock shared by all fonts, so glyph reads on different fonts also wait on one
        /// another.
        /// </summary>
        private static object _lock = new object();

        /// <summary>
        /// Per-font glyph cache, keyed by the index left after the remapping in GetCharacter.
        /// </summary>
        private readonly Dictionary<int, CharBuffer> _bufferedCharacters = new Dictionary<int, CharBuffer>();
        private readonly VariableLenIndexedFile _characterFile;

        /// <summary>
        /// Runs once before first use. If Fonts.bin is missing, the registry stays empty and
        /// GetFont and the static GetCharacter return null.
        /// </summary>
        static FontBuffer()
        {
            Fonts = new Dictionary<int, FontBuffer>();

            lock (_lock)
            {
                var appDomain = AppDomain.CurrentDomain;
                // RelativeSearchPath is null unless it was set for the AppDomain, in which case
                // BaseDirectory is used.
                var relativeSearchPath = appDomain.RelativeSearchPath ?? appDomain.BaseDirectory;

                var strExePath = Path.Combine(relativeSearchPath, "Data" + Path.DirectorySeparatorChar + "Fonts");
                if (!File.Exists(strExePath + Path.DirectorySeparatorChar + "Fonts.bin"))
                    return;

                var fs = File.Open(strExePath + Path.DirectorySeparatorChar + "Fonts.bin", FileMode.Open, FileAccess.Read);
                var br = new BinaryReader(fs);

                // PeekChar returns -1 at the end of the stream, and each pass reads one whole font
                // record.
                while (br.PeekChar() != -1)
                {
                    var fontNumber = br.ReadInt32();
                    var fontHeight = br.ReadInt32();
                    var lineSpacing = br.ReadInt32();
                    var charSpacing = br.ReadInt32();
                    var fontName = br.ReadString();
                    // This constructor points each font's glyph file at Data/Fonts/<number> under
                    // the application folder.
                    var f = new FontBuffer(fontNumber, fontHeight, lineSpacing, charSpacing, fontName);
                    Fonts.Add(fontNumber, f);
                }
                br.Close();
                fs.Close();

            }

        }

        /// <summary>
        /// Reloads the registry from an open Fonts.bin stream and takes glyph files from the same
        /// folder. For example, a stream named /x/Data/Fonts/Fonts.bin gives the prefix
        /// /x/Data/Fonts/, and font 3 then reads /x/Data/Fonts/3. The instance itself keeps
        /// defaults and is not registered.
        /// </summary>
        public FontBuffer(FileStream fs)
        {
            Fonts.Clear();
            FontName = String.Empty;
            CharSpacing = 1;
            LineSpacing = 1;
            FontHeight = 7;
            FontNumber = 1;

            var fsName = fs.Name.Replace("Fonts.bin", String.Empty);
            var br = new BinaryReader(fs);
            while (br.PeekChar() != -1)
            {
                var fontNumber = br.ReadInt32();
                var fontHeight = br.ReadInt32();
                var lineSpacing = br.ReadInt32();
                var charSpacing = br.ReadInt32();
                var fontName = br.ReadString();
                var f = new FontBuffer(fontNumber, fontHeight, lineSpacing, charSpacing, fontName, fsName);
                Fonts.Add(fontNumber, f);
            }
            br.Close();
            // Closing the reader and the stream leaves the caller's FileStream unusable after
            // construction.
            fs.Close();

        }

        /// <summary>
        /// Same reload from any stream. folderPath must end with a separator, because the font
        /// number is appended to it directly.
        /// </summary>
        public FontBuffer(Stream fs, string folderPath)
        {
            Fonts.Clear();
            FontName = String.Empty;
            CharSpacing = 1;
            LineSpacing = 1;
            FontHeight = 7;
            FontNumber = 1;

            var br = new BinaryReader(fs);
            Fonts.Clear();

            while (br.PeekChar() != -1)
            {
                var fontNumber = br.ReadInt32();
                var fontHeight = br.ReadInt32();
                var lineSpacing = br.ReadInt32();
                var charSpacing = br.ReadInt32();
                var fontName = br.ReadString();
                var f = new FontBuffer(fontNumber, fontHeight, lineSpacing, charSpacing, fontName, folderPath);
                Fonts.Add(fontNumber, f);
            }
            fs.Close();
        }

        /// <summary>
        /// Builds a detached font with defaults (number 1, height 7, spacings 1). It is not
        /// registered and has no character file, so only glyphs put in through ReplaceCharacters
        /// can be read from it.
        /// </summary>
        public FontBuffer()
        {
            FontName = String.Empty;
            CharSpacing = 1;
            LineSpacing = 1;
            FontHeight = 7;
            FontNumber = 1;
        }

        /// <summary>
        /// Detached font with the given spacings and name, number 1 and height 7. It is not
        /// registered and has no character file.
        /// </summary>
        public FontBuffer(int fLineSpacing, int fCharSpacing, string fName)
        {
            FontHeight = 7;
            FontNumber = 1;
            LineSpacing = fLineSpacing;
            CharSpacing = fCharSpacing;
            FontName = fName;
        }

        
        /// <summary>
        /// Returns the live registry, so any later reload shows through this reference.
        /// </summary>
        public static Dictionary<int, FontBuffer> GetFontDictionary()
        {
            return Fonts;
        }

        /// <summary>
        /// Results follow the order of serverFonts, ids not in the registry are skipped, and a
        /// repeated id yields a repeated entry.
        /// </summary>
        public static KeyValuePair<int, FontBuffer>[] GetServerFonts(int[] serverFonts)
        {
            return (from serverFontId in serverFonts
                   join f in Fonts
                       on serverFontId equals f.Key
                   select f).ToArray();
        }

        public VariableLenIndexedFile CharFile
        {
            get { return _characterFile; }
        }

        /// <summary>
        /// Returns null when the font number is unknown or the glyph has no record.
        /// </summary>
        public static CharBuffer GetCharacter(int font, int Char)
        {
            CharBuffer character = null;
            FontBuffer f;
            if (Fonts.TryGetValue(font, out f))
                character = f.GetCharacter(Char);
            return character;
        }

        public static FontBuffer GetFont(int font)
        {
            FontBuffer f;
            Fonts.TryGetValue(font, out f);
            return f;
        }

        /// <summary>
        /// Reading this property first loads a fixed range of glyphs into the cache: 336 to 479 for
        /// fonts 24 and 25, otherwise 0 to 254. It then returns the live cache.
        /// </summary>
        public Dictionary<int, CharBuffer> Characters
        {
            get
            {

                switch (FontNumber)
                {
                    case 24:
                    case 25:
                        for (var i = 336; i <= 479; i++)
                            GetCharacter(i);

                        break;
                    default:
                        for (var i = 0; i < 255; i++)
                            GetCharacter(i);
                        break;
                }

                return _bufferedCharacters;
            }
        }

        public FontBuffer(Int32 fontNumber, Int32 fontHeight, Int32 lineSpacing, Int32 charSpacing, String fontName)
        {
            FontNumber = fontNumber;
            FontHeight = fontHeight;
            LineSpacing = lineSpacing;
            CharSpacing = charSpacing;
            FontName = fontName;

            var appDomain = AppDomain.CurrentDomain;
            var relativeSearchPath = appDomain.RelativeSearchPath ?? appDomain.BaseDirectory;

            var strExePath = Path.Combine(relativeSearchPath, "Data" + Path.DirectorySeparatorChar + "Fonts");
            _characterFile =
                new VariableLenIndexedFile(typeof(Byte[]), 0, strExePath + Path.DirectorySeparatorChar + FontNumber);
        }

        /// <summary>
        /// The number is appended to fontspath directly; "/x/Data/Fonts/" and 3 give
        /// "/x/Data/Fonts/3".
        /// </summary>
        public FontBuffer(Int32 fontNumber, Int32 fontHeight, Int32 lineSpacing, Int32 charSpacing, String fontName, String fontspath)
        {
            FontNumber = fontNumber;
            FontHeight = fontHeight;
            LineSpacing = lineSpacing;
            CharSpacing = charSpacing;
            FontName = fontName;
            _characterFile = new VariableLenIndexedFile(typeof (Byte[]), 0, fontspath + FontNumber.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Glyphs are keyed by list position. IndexOf finds the first match, so the same CharBuffer
        /// listed twice makes Add throw on the repeated key.
        /// </summary>
        public void ReplaceCharacters(List<CharBuffer> charList)
        {
            lock(_lock)
            {
                _bufferedCharacters.Clear();
                charList.ForEach(T => _bufferedCharacters.Add(charList.IndexOf(T), T));
            }
        }

        public CharBuffer GetCharacter(Int32 index)
        {
            lock (_lock)
            {
                // Both ranges are shifted to start at 336. 0xFE70 (65136) - 64800 = 336 and 0xFEFF
                // gives 479; 0x901 (2305) - 1969 = 336 and 0x97F gives 462.
                if (index >= 0xFE70 && index <= 0xFEFF)
                    index = index - 64800;
                else if (index >= 0x901 && index <= 0x97F)
                    index = index - (2401 - 432);

                if (_bufferedCharacters.ContainsKey(index))
                    return _bufferedCharacters[index];


                // A null result means the glyph has no record. Nothing is cached in that case, so
                // a later call reads the file again.
                var o = _characterFile.Read(index);
                
                if (o == null)
                    return null;

                // The first byte of each record is the glyph width and the rest is its bitmap; a
                // 9-byte record yields 8 data bytes. An empty record makes the array size -1,
                // which throws.
                var b = (byte[]) o;
                var c = new byte[b.Length - 1];
                for (var i = 1; i < b.Length; i++)
                    c[i - 1] = b[i];
                var ch = new CharBuffer(b[0], c);
                _bufferedCharacters.Add(index, ch);
                return ch;
            }
        }

        public Int32 FontNumber { get; private set; }

        public Int32 FontHeight { get; private set; }

        public Int32 LineSpacing { get; private set; }

        public Int32 CharSpacing { get; private set; }

        public String FontName { get; private set; }
    }
}

/*
 * Describes a VMS display template and translates font numbers between template numbering and
 * server numbering. The FontMappings string is parsed into a per-instance dictionary the first
 * time any mapping method runs. Script translation finds each font tag with a regex and rewrites
 * its number through those lookups. Only explicitly tagged ProtoMember properties are serialized.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using ProtoBuf;
using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.Model.Templates
{
    [Serializable]
    [ProtoContract(SkipConstructor = false)]
    [ProtoInclude(10200, typeof(SpeedTrailerTemplate))]
    public class VmsTemplate : Template
    {
        /// <summary>
        /// Matches "[fo", then zero to three digits captured as x, then "]", ignoring case. For
        /// example, [FO12] gives x = 12 and [fo] gives an empty x.
        /// </summary>
        private static readonly Regex Fo = new Regex("\\[fo(?<x>\\d{0,3})\\]", RegexOptions.IgnoreCase);
        private static VmsTemplate _defaultVmsTemplate;
        /// <summary>
        /// Built from FontMappings on first use and never rebuilt, so later changes to FontMappings
        /// do not reach an instance that has already mapped.
        /// </summary>
        private Dictionary<int, int> _fontMappings;

        public VmsTemplate()
        {
            Type = ContainerType.Vms;
        }

        private void LoadFontMappings()
        {
            if (_fontMappings == null)
            {
                // Parses "1-1,2-3" into {1→1, 2→3}. A duplicate key or a malformed entry throws.
                // Because the dictionary is assigned first, a partial map stays cached after such
                // a failure.
                _fontMappings = new Dictionary<int, int>();
                if (!string.IsNullOrWhiteSpace(FontMappings))
                {
                    var fonts = FontMappings.Split(',');
                    foreach (var font in fonts)
                    {
                        var map = font.Split('-');
                        _fontMappings.Add(int.Parse(map[0]), int.Parse(map[1]));
                    }
                }
            }
        }

        public int MapFontToServerFont(int fontNumber)
        {
            LoadFontMappings();
            // A missing key leaves 0, which falls back to font 1, as does an explicit mapping to
            // 0. With the default mappings, 2 returns 3 and 16 returns 1.
            _fontMappings.TryGetValue(fontNumber, out var toReturn);
            if (toReturn == 0)
            {
                toReturn = 1;
            }

            return toReturn;
        }

        public int MapServerFontToFont(int fontNumber)
        {
            var toReturn = 1;
            LoadFontMappings();
            // The reverse lookup takes the first matching key the dictionary enumerates. With the
            // default mappings, 3 gives 2, and 6 matches nothing and gives 1.
            var mappings = _fontMappings.Where(f => f.Value == fontNumber).Select(f => f.Key).ToArray();
            if (mappings.Length > 0)
            {
                toReturn = mappings[0];
            }

            return toReturn;
        }

        public string MapScriptToServerScript(string script)
        {
            LoadFontMappings();
            return ReplaceFontsInScript(true, script);
        }

        public string MapServerScriptToScript(string serverScript)
        {
            LoadFontMappings();
            return ReplaceFontsInScript(false, serverScript);
        }

        public int[] GetServerFonts()
        {
            LoadFontMappings();
            return _fontMappings.Values.ToArray();
        }

        /// <summary>
        /// Copies the text between tags unchanged and rewrites each tag in lowercase. With the
        /// default mappings, toServer turns "A[FO2]B[fo]C" into "A[fo3]B[fo]C". A null script
        /// yields an empty string.
        /// </summary>
        private string ReplaceFontsInScript(bool toServer, string script)
        {
            var result = string.Empty;
            var position = 0;
            while (script != null && position < script.Length)
            {
                var fontMatch = Fo.Match(script, position);
                if (fontMatch.Success)
                {
                    result += script.Substring(position, fontMatch.Index - position);
                    // Every match is at least four characters, so position always advances and the
                    // loop ends.
                    position = fontMatch.Length + fontMatch.Index;
                    var fontNumberString = fontMatch.Groups["x"].Value;
                    if (fontNumberString.Length > 0)
                    {
                        // Three digits at most, so parsing cannot overflow. Leading zeros drop, so
                        // [fo007] maps font 7.
                        var fonNumber = int.Parse(fontNumberString);
                        fonNumber = toServer ? MapFontToServerFont(fonNumber) : MapServerFontToFont(fonNumber);

                        result += "[fo" + fonNumber + "]";
                    }
                    else
                    {
                        result += "[fo]";
                    }
                }
                else
                {
                    result += script.Substring(position, script.Length - position);
                    break;
                }
            }

            return result;
        }

        [ProtoIgnore]
        public static VmsTemplate DefaultVmsTemplate
        {
            get
            {
                // The first check skips the lock once the instance exists. The check inside the
                // lock stops a waiting thread from building a second instance.
                if (_defaultVmsTemplate == null)
                {
                    lock (typeof(VmsTemplate))
                    {
                        if (_defaultVmsTemplate == null)
                        {
                            _defaultVmsTemplate = new VmsTemplate
                            {
                                Width = 48,
                                Height = 36,
                                CardWidth = 8,
                                CardHeight = 6,
                                CharacterHeightPixels = 6,
                                CharacterWidthPixels = 8,
                                MaxChar = 8,
                                MaxLine = 3,
                                IsQuickStep = false,
                                SignType = DmsSignType.PortableVmsFull,
                                ColorScheme = DmsColorScheme.Monochrome1Bit,
                                Name = "DefaultTemplate",
                                FontMappings = "1-1,2-3,3-5,4-7,5-9,6-10,7-11,8-12,9-14,10-16,11-18,12-8,13-21,14-2,15-4",
                                AutoFontMappings = "7-2,7-1,5-2,5-1,3-2,3-1"
                            };
                        }
                    }
                }

                return _defaultVmsTemplate;
            }
        }

        /// <summary>
        /// Tags 11 to 22 identify these fields in serialized data, so renumbering one breaks
        /// reading existing data.
        /// </summary>
        [ProtoMember(11)]
        public DmsSignType SignType { get; set; }

        [ProtoMember(12)]
        public int Width { get; set; }

        [ProtoMember(13)]
        public int Height { get; set; }

        [ProtoMember(14)]
        public int CardWidth { get; set; }

        [ProtoMember(15)]
        public int CardHeight { get; set; }

        [ProtoMember(16)]
        public int MaxChar { get; set; }

        [ProtoMember(17)]
        public int MaxLine { get; set; }

        [ProtoMember(18)]
        public int CharacterWidthPixels { get; set; }

        [ProtoMember(19)]
        public int CharacterHeightPixels { get; set; }

        [ProtoMember(20)]
        public string FontMappings { get; set; }

        [ProtoMember(21)]
        public DmsColorScheme ColorScheme { get; set; }

        [ProtoMember(22)]
        public string AutoFontMappings { get; set; }
    }
}

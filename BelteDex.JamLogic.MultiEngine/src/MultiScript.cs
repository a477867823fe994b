/*
 * Parses a bracket-tag sign script into pages of lines and page-level elements, can write it back
 * out as text, and adapts parsed scripts to a given sign. ParseScript reads the text from left to
 * right. At each index it tries the regex-backed MultiFieldParser entries until one matches there.
 * The matching Parse method updates the shared "current" formatting state and adds elements to the
 * current page and line. A text-rectangle tag starts a nested MultiScript that inherits that state
 * and receives the following content until the next new-page or text-rectangle tag.
 * PerformAutoFont and PerformWordSpacing re-parse a copy and rewrite its lines to fit a width, and
 * AdaptScriptToSign chains parsing, auto-font, sign-specific rewriting and re-serialisation.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using BelteDex.Imaging;
using BelteDex.JamLogic.Model;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Templates;
using BelteDex.JamLogic.Model.Utilities;
using BelteDex.JamLogic.MultiEngine.Buffers;
using BelteDex.JamLogic.MultiEngine.Constants;
using BelteDex.JamLogic.MultiEngine.Tags;
using BelteDex.Utilities;
using Graphic = BelteDex.JamLogic.Model.Containers.Graphic;
using Message = BelteDex.JamLogic.Model.Containers.Message;
using MultiContent = BelteDex.JamLogic.MultiEngine.Tags.MultiContent;
using MultiGraphic = BelteDex.JamLogic.MultiEngine.Tags.MultiGraphic;
using MultiLine = BelteDex.JamLogic.MultiEngine.Tags.MultiLine;
using MultiPage = BelteDex.JamLogic.MultiEngine.Tags.MultiPage;
using MultiTag = BelteDex.JamLogic.MultiEngine.Tags.MultiTag;

namespace BelteDex.JamLogic.MultiEngine
{
    /// <summary>
    /// this class transforms a multi string into a list of pages,
    /// a page is a list of lines and special elements,
    /// a line is a list of tags
    /// </summary>
    public class MultiScript
    {
        /// <summary>
        /// function pointer used when a new field's parsing function
        /// needs to be instanciated
        /// </summary>
        private delegate DmsMultiSyntaxError Parse(GroupCollection parameters);
        /// <summary>
        /// Pairs one tag's regex with the Parse method that applies it. ParseScript keeps one of
        /// these per tag in _syntax and asks each in turn whether its tag starts at the current
        /// index.
        /// </summary>
        private class MultiFieldParser
        {
            private readonly Parse _parse;
            private readonly Regex _regex;

            public MultiFieldParser(Regex regex, Parse parseFunction)
            {
                _regex = regex;
                _parse = parseFunction;
            }

            /// <summary>
            /// Returns true when the regex matches starting exactly at position, even if the parse
            /// then fails, and the caller stops trying other parsers on true. position moves by the
            /// match length only on NoError. On failure it still points at the start of the
            /// offending tag, which ParseScript turns into errorIndex.
            /// </summary>
            public bool Match(String input, ref int position, ref DmsMultiSyntaxError multiSyntaxError)
            {
                // Regex.Match with a start index searches forward from there, so a match found
                // further on belongs to other text, and the Index check rejects it. For example,
                // at "[cb1]" the plain-text regex cannot start on the lone '[' and finds "cb1" one
                // position later, which is refused.
                Match result = _regex.Match(input, position);
                if (result.Success && result.Index == position)
                {
                    // The parse runs before position moves. The parse method therefore sees the
                    // state left by earlier tags, and it may already have changed that state or
                    // added elements when it reports an error.
                    multiSyntaxError = _parse(result.Groups);
                    if (multiSyntaxError == DmsMultiSyntaxError.NoError)
                    {
                        position += result.Length;
                    }
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// May be null, in which case ParseG skips the existence check for graphic numbers. It is
        /// passed unchanged to nested rectangle scripts and to re-parsed copies.
        /// </summary>
        private readonly List<BelteDex.JamLogic.Model.Containers.Graphic> _graphics;
        /// <summary>
        /// Comma-separated "font-spacing" pairs that PerformAutoFont reads, e.g. "3-2,1-1". May be
        /// null.
        /// </summary>
        private readonly string _autoFontMappings;
        #region code statefull
        /// <summary>
        /// The _current* fields are the running formatting that tags change and that each new text
        /// element copies. ParseScript resets them when resetDefault is true, and SetParams
        /// overwrites them for a text rectangle's nested script.
        /// </summary>
        private uint _currentBackgroundColor;
        /// <summary>
        /// Page background from the page-background tag. ParsePb applies it to the current page,
        /// and pages created later by ParseNp copy it.
        /// </summary>
        private uint _currentPageBackgroundColor;
        /// <summary>
        /// Holds the converted color value produced by ParseCf, not the tag's number. 0 means no
        /// foreground has been set.
        /// </summary>
        private uint _currentForegroundColor;
        /// <summary>
        /// -1 means no font override, and character checks then fall back to Parameters.Font. Only
        /// the font-override tag sets it; ParseF does not change it.
        /// </summary>
        private int _currentFont = -1;
        /// <summary>
        /// False only after a flash tag whose first letter is 'o'.
        /// </summary>
        private bool _currentFlashOnFirst = true;
        /// <summary>
        /// Flash times are -1 when a flash tag leaves a value out, and 0 after the end-flash tag, a
        /// reset with resetDefault, or a text-rectangle tag.
        /// </summary>
        private int _currentFlashOn;
        private int _currentFlashOff;
        private JustificationLine _currentJustificationLine = JustificationLine.DefaultOrForced;
        private JustificationPage _currentJustificationPage = JustificationPage.Default;
        /// <summary>
        /// -1 means no page time is set. When validating, ParseP accepts 1..255 for the on time and
        /// 0..255 for the off time.
        /// </summary>
        private int _currentTimeOn = -1;
        private int _currentTimeOff = -1;
        /// <summary>
        /// -1 means default spacing. The spacing tag sets it and its end tag clears it.
        /// </summary>
        private int _currentSpacing = -1;
        /// <summary>
        /// true if the script is validated while it is parsed
        /// </summary>
        private bool _validate;

        /// <summary>
        /// Every constructor assigns it, so the initializer never survives construction. It selects
        /// how color tags are converted and checked.
        /// </summary>
        private readonly DmsColorScheme _colorScheme = DmsColorScheme.Monochrome;

        #endregion

        /// <summary>
        /// Keyed by tag name. ParseScript enumerates it and stops at the first parser whose tag
        /// starts at the current index.
        /// </summary>
        private readonly Dictionary<String, MultiFieldParser> _syntax = new Dictionary<string, MultiFieldParser>();
        /// <summary>
        /// Where parsed elements are put. Inside a text rectangle, _currentPage and _currentLine
        /// point into the nested script's page, not into one of this script's pages.
        /// </summary>
        private MultiPage _currentPage;
        private MultiLine _currentLine;
        /// <summary>
        /// The script receiving content: this, or the nested script created by the last
        /// text-rectangle tag. ParseScript and ParseNp set it back to this.
        /// </summary>
        private MultiScript _currentParser;
        /// <summary>
        /// Graphic numbers referenced by graphic tags, without duplicates, and cleared at each
        /// ParseScript. Graphics inside text rectangles are recorded here too, because this
        /// script's ParseG runs for them.
        /// </summary>
        private List<int> _usedGraphicsIndex = new List<int>();

        /// <summary>
        /// Takes its size from the template; X and Y stay 0.
        /// </summary>
        public MultiScript(BelteDex.JamLogic.Model.MultiParameters parameters, VmsTemplate template, List<Graphic> graphics = null)
        {
            Height = template.Height;
            Width = template.Width;
            Pages = new List<MultiPage>();
            _currentParser = this;
            Parameters = parameters;
            SignType = template.SignType;
            _colorScheme = template.ColorScheme;
            _autoFontMappings = template.AutoFontMappings;
            _graphics = graphics;
            InitParser();
        }

        /// <summary>
        /// Width and Height are not set here and stay 0. A zero rectangle width or height in
        /// ParseTr or ParseCr is then measured against 0.
        /// </summary>
        public MultiScript(BelteDex.JamLogic.Model.MultiParameters parameters, DmsSignType signType, DmsColorScheme colorScheme, String autoFontMappings, List<Graphic> graphics = null)
        {
            Pages = new List<MultiPage>();
            _currentParser = this;
            Parameters = parameters;
            SignType = signType;
            _colorScheme = colorScheme;
            _graphics = graphics;
            _autoFontMappings = autoFontMappings;
            InitParser();
        }

        /// <summary>
        /// Used by ParseTr for a text rectangle: width and height are the rectangle's size, and x
        /// and y are its zero-based offset on the sign.
        /// </summary>
        public MultiScript(BelteDex.JamLogic.Model.MultiParameters parameters, DmsSignType signType, DmsColorScheme colorScheme, List<Graphic> graphics, int width, int height, int x, int y, String autoFontMappings)
        {
            Pages = new List<MultiPage>();
            _currentParser = this;
            Parameters = parameters;
            SignType = signType;
            _colorScheme = colorScheme;
            _graphics = graphics;
            Width = width;
            Height = height;
            X = x;
            Y = y;
            _autoFontMappings = autoFontMappings;
            InitParser();
        }

        /// <summary>
        /// Liste des images nécessaires pour ce texte
        /// </summary>
        public List<int> UsedGraphics
        {
            // Returns the held list itself, which the next ParseScript clears.
            get
            {
                return _usedGraphicsIndex;
            }
            set
            {
                // A list set here is kept until the next ParseScript, which clears whatever list
                // is held at that time.
                _usedGraphicsIndex = value;
            }
        }

        /// <summary>
        /// Registers one parser per supported tag. Every constructor calls this, so each nested
        /// rectangle script builds its own table, and registering a key twice would make
        /// Dictionary.Add throw.
        /// </summary>
        private void InitParser()
        {
            _syntax.Add("ca", new MultiFieldParser(Ca, ParseCa));
            _syntax.Add("cb", new MultiFieldParser(Cb, ParseCb));
            _syntax.Add("cf", new MultiFieldParser(Cf, ParseCf));
            _syntax.Add("f", new MultiFieldParser(F, ParseF));
            _syntax.Add("fl", new MultiFieldParser(Fl, ParseFl));
            _syntax.Add("efl", new MultiFieldParser(Efl, ParseEfl));
            _syntax.Add("fo", new MultiFieldParser(Fo, ParseFo));
            _syntax.Add("hc", new MultiFieldParser(Hc, ParseHc));
            _syntax.Add("jl", new MultiFieldParser(Jl, ParseJl));
            _syntax.Add("jp", new MultiFieldParser(Jp, ParseJp));
            _syntax.Add("ms", new MultiFieldParser(Ms, ParseMs));
            _syntax.Add("ems", new MultiFieldParser(Ems, ParseEms));
            _syntax.Add("mv", new MultiFieldParser(Mv, ParseMv));
            _syntax.Add("nl", new MultiFieldParser(Nl, ParseNl));
            _syntax.Add("np", new MultiFieldParser(Np, ParseNp));
            _syntax.Add("p", new MultiFieldParser(P, ParseP));
            _syntax.Add("sc", new MultiFieldParser(Sc, ParseSc));
            _syntax.Add("esc", new MultiFieldParser(Esc, ParseEsc));
            _syntax.Add("g", new MultiFieldParser(G, ParseG));
            _syntax.Add("xy", new MultiFieldParser(Xy, ParseXy));
            _syntax.Add("pb", new MultiFieldParser(Pb, ParsePb));
            _syntax.Add("tr", new MultiFieldParser(Tr, ParseTr));
            _syntax.Add("cr", new MultiFieldParser(Cr, ParseCr));
        }

        #region regex

        // Characters : <ca>
        public static readonly Regex Ca =
            new Regex(@"((?:\x5B\x5B|\x5D\x5D|([^\x5B\x5D\n]))+)",
                      RegexOptions.Compiled | RegexOptions.Singleline | RegexOptions.IgnoreCase);

        // Background Color : <cb>
        public static readonly Regex Cb =
            new Regex(@"\x5Bcb(?<x>\d{0,3})\x5D",
                      RegexOptions.Compiled | RegexOptions.Singleline | RegexOptions.IgnoreCase);

        // Foreground Color : <cf>
        public static readonly Regex Cf =
            new Regex(@"\x5Bcf((?<x>\d{1,3}),(?<y>\d{1,3}),(?<z>\d{1,3})|(?<x>\d{0,3}))\x5D",
                      RegexOptions.Compiled | RegexOptions.Singleline | RegexOptions.IgnoreCase);

        // Font Change : <f>
        public static readonly Regex F =
            new Regex(@"\x5Bf(?<x>\d{1,2})(?:,(?<y>\d{1,2}))?\x5D",
                      RegexOptions.Compiled | RegexOptions.Singleline | RegexOptions.IgnoreCase);

        // Font Lighting : <fl>
        public static readonly Regex Fl =
            new Regex(@"\x5Bfl(?:(?:(?<type>t)(?<t>\d{0,2})?(?:o(?<o>\d{0,2})?)?)|(?:(?<type>o)(?<o>\d{0,2})?(?:t(?<t>\d{0,2})?)?))?\x5D",
                      RegexOptions.Compiled | RegexOptions.Singleline | RegexOptions.IgnoreCase);

        // End Font Lighting : </fl>
        public static readonly Regex Efl =
            new Regex(@"\x5B/fl\x5D",
                      RegexOptions.Compiled | RegexOptions.Singleline | RegexOptions.IgnoreCase);

        // Font Override : <fo>
        public static readonly Regex Fo =
            new Regex(@"\x5Bfo(?<x>\d{0,3})(?:,(?<c>[0-9a-fA-F]{4}))?\x5D",
                      RegexOptions.Compiled | RegexOptions.Singleline | RegexOptions.IgnoreCase);

        // Hexadecimal Character : <hc>
        public static readonly Regex Hc =
            new Regex(@"\x5Bhc(?<x>[0-9A-Fa-f]{1,4})\x5D",
                      RegexOptions.Compiled | RegexOptions.Singleline | RegexOptions.IgnoreCase);

        // Line Justification : <jl>
        public static readonly Regex Jl =
            new Regex(@"\x5Bjl(?<x>[1-5]?)\x5D",
                      RegexOptions.Compiled | RegexOptions.Singleline | RegexOptions.IgnoreCase);

        // Page Justification : <jp>
        public static readonly Regex Jp =
            new Regex(@"\x5Bjp(?<x>[1-4]?)\x5D",
                      RegexOptions.Compiled | RegexOptions.Singleline | RegexOptions.IgnoreCase);

        // Manufacturer Specific : <ms>
        public static readonly Regex Ms =
            new Regex(@"\x5Bms(?<x>\d+)(?:,(?<y>(?:\x5B\x5B|\x5D\x5D|(?:[^\x5B\x5D\n]))+))?\x5D",
                      RegexOptions.Compiled | RegexOptions.Singleline | RegexOptions.IgnoreCase);

        // Manufacturer Specific End : </ms>
        public static readonly Regex Ems =
            new Regex(@"\x5B/ms(?<x>\d+)(?:,(?<y>(?:\x5B\x5B|\x5D\x5D|(?:[^\x5B\x5D\n]))+))?\x5D",
                      RegexOptions.Compiled | RegexOptions.Singleline | RegexOptions.IgnoreCase);

        // Moving Text : <mv>
        public static readonly Regex Mv =
            new Regex(@"\x5Bmv(?<t>(?:c|l\d*))(?<d>[lLrR])(?<w>\d+),(?<s>\d+),(?<r>\d+),(?<text>(?:\x5B\x5B|\x5D\x5D|(?:[^\x5B\x5D\n]))+)\x5D",
                      RegexOptions.Compiled | RegexOptions.Singleline | RegexOptions.IgnoreCase);

        // New Line : <nl>
        public static readonly Regex Nl =
            new Regex(@"\x5Bnl(?<x>\d*)\x5D",
                      RegexOptions.Compiled | RegexOptions.Singleline | RegexOptions.IgnoreCase);

        // New Page : <np>
        public static readonly Regex Np =
            new Regex(@"\x5Bnp\x5D",
                      RegexOptions.Compiled | RegexOptions.Singleline | RegexOptions.IgnoreCase);

        // Page On/Off Time : <p>
        public static readonly Regex P =
            new Regex(@"\x5Bp(?:t(?<t>\d{0,3}))?(?:o(?<o>\d{0,3}))?\x5D",
                      RegexOptions.Compiled | RegexOptions.Singleline | RegexOptions.IgnoreCase);

        // Character Spacing : <sc>
        public static readonly Regex Sc =
            new Regex(@"\x5Bsc(?<x>\d{0,2})\x5D",
                      RegexOptions.Compiled | RegexOptions.Singleline | RegexOptions.IgnoreCase);

        // End Character Spacing : </sc>
        public static readonly Regex Esc =
            new Regex(@"\x5B/sc\x5D",
                      RegexOptions.Compiled | RegexOptions.Singleline | RegexOptions.IgnoreCase);

        // Graphic : <g>
        public static readonly Regex G =
            new Regex(@"\x5Bg(?<n>\d{1,3})(?:,(?<x>(?:\d+|-1)),(?<y>(?:\d+|-1)))?(?:,(?<c>[0-9A-Fa-f]{4}))?\x5D",
                      RegexOptions.Compiled | RegexOptions.Singleline | RegexOptions.IgnoreCase);

        // XY Coordinate : <xy>
        public static readonly Regex Xy =
            new Regex(@"\x5Bxy,(?<x>\d{1,3}),(?<y>\d{1,3})\x5D",
                      RegexOptions.Compiled | RegexOptions.Singleline | RegexOptions.IgnoreCase);

        // Page Background Color : <pb>
        public static readonly Regex Pb =
            new Regex(@"\x5Bpb(?:((?<x>\d{1,3}),(?<y>\d{1,3}),(?<z>\d{1,3})|(?<x>\d{0,3})))\x5D",
                      RegexOptions.Compiled | RegexOptions.Singleline | RegexOptions.IgnoreCase);

        // Text Rectangle : <tr>
        public static readonly Regex Tr =
            new Regex(@"\x5Btr(?<x>\d+),(?<y>\d+),(?<w>\d+),(?<h>\d+)\x5D",
                      RegexOptions.Compiled | RegexOptions.Singleline | RegexOptions.IgnoreCase);

        // Color rectangle : <cr>
        public static readonly Regex Cr =
            new Regex(@"\x5Bcr(?:(?<x>\d+),(?<y>\d+),(?<w>\d+),(?<h>\d+),(?:(?<r>\d{1,3}),(?<g>\d{1,3}),(?<b>\d{1,3})|(?<r>\d{1,3})))\x5D",
                      RegexOptions.Compiled | RegexOptions.Singleline | RegexOptions.IgnoreCase);
        #endregion

        #region parse

        /// <summary>
        /// Adds a run of plain text to the current line. The run is merged into the previous
        /// character element when the formatting is unchanged. Without validation it always returns
        /// NoError.
        /// </summary>
        protected DmsMultiSyntaxError ParseCa(GroupCollection parameters)
        {
            var result = DmsMultiSyntaxError.NoError;
            String function = parameters[0].Value;

            // dereferences [[ and ]] used to get [ and ] print on the sign
            function = function.Replace("[[", "[");
            function = function.Replace("]]", "]");

            // With validation, each character is looked up in the effective font: the override
            // font, or Parameters.Font when none is set. Every character is checked, so a missing
            // glyph anywhere gives CharNotInFont, and ParseScript then reports the run's start
            // index without adding one.
            if (_validate)
            {
                int fontNumber = _currentFont;
                if (fontNumber == -1)
                {
                    fontNumber = Parameters.Font;
                }

                FontBuffer buffer = FontBuffer.GetFont(fontNumber);
                if (buffer != null)
                {
                    // Pour le test d'arabe
                    String textString = function;
                    // For fonts whose name contains this marker, the text is first converted by
                    // the International helpers, and the converted characters are looked up
                    // instead of the raw ones.
                    if (buffer.FontName.Contains("Arab"))
                    {
                        textString = International.AsciiToArabic(function);
                        textString = International.Arabize(textString);
                    }

                    foreach (char c in textString)
                    {
                        if (buffer.GetCharacter(c) == null)
                            result = DmsMultiSyntaxError.CharNotInFont;
                    }
                }
                else
                {
                    // When no buffer exists for the resolved font number, the text is still added
                    // below, but parsing stops with InvalidFont.
                    result = DmsMultiSyntaxError.InvalidFont;
                }
            }

            // Merging keeps one element per run of equal formatting. Text split only by tags that
            // change nothing, or by hex-character tags, therefore ends up in one element. The
            // comparison covers background, foreground, font, both flash times, line justification
            // and spacing.
            bool append = false;
            var lastItem = _currentLine.Elements.LastOrDefault() as MultiCharacters;
            if ((lastItem != null) &&
                (lastItem.Background == _currentBackgroundColor) &&
                (lastItem.FlashOff == _currentFlashOff) &&
                (lastItem.FlashOn == _currentFlashOn) &&
                (lastItem.Font == _currentFont) &&
                (lastItem.Foreground == _currentForegroundColor) &&
                (lastItem.Justification == _currentJustificationLine) &&
                (lastItem.Spacing == _currentSpacing))
            {
                lastItem.Text += function;
                append = true;
            }

            if (!append)
            {
                _currentLine.Elements.Add(new MultiCharacters { Text = function, Justification = _currentJustificationLine, Spacing = _currentSpacing, Font = _currentFont, FlashOnFirst = _currentFlashOnFirst, FlashOn = _currentFlashOn, FlashOff = _currentFlashOff, Background = _currentBackgroundColor, Foreground = _currentForegroundColor });
            }
            return result;
        }

        /// <summary>
        /// Sets the character background from a classic color number. An empty number or one above
        /// 9 gives 0, e.g. "[cb]" or "[cb12]". Numbers 0..9 take the matching ColorClassicTable
        /// entry.
        /// </summary>
        protected DmsMultiSyntaxError ParseCb(GroupCollection parameters)
        {
            var result = DmsMultiSyntaxError.NoError;
            String cb = parameters["x"].Value;

            if (cb.Length > 0)
            {
                var cbi = Int32.Parse(cb);
                _currentBackgroundColor = cbi <= 9 ? ColorClassicTable[cbi] : 0;
            }
            else
            {
                _currentBackgroundColor = 0;
            }

            // 0 and a value holding only the top byte 0xFF are not checked. Any other color must
            // be in the scheme's supported list, and an empty supported list accepts every color.
            if (_validate && _currentBackgroundColor != 0 && _currentBackgroundColor != 0xFF000000)
            {
                if (Parameters.GetSupportedColorsArray(_colorScheme).Any() && !Parameters.GetSupportedColorsArray(_colorScheme).Contains(_currentBackgroundColor))
                {
                    result = DmsMultiSyntaxError.ColorOutOfRange;
                }
            }

            return result;
        }

        /// <summary>
        /// Sets the running foreground from either three components or a single number. The
        /// three-component form works only for the two RGB888 schemes; in any other scheme it gives
        /// SyntaxError when validating.
        /// </summary>
        protected DmsMultiSyntaxError ParseCf(GroupCollection parameters)
        {
            var result = DmsMultiSyntaxError.NoError;
            String x = parameters["x"].Value;
            String y = parameters["y"].Value;
            String z = parameters["z"].Value;

            if (x.Length > 0)
            {
                _currentForegroundColor = UInt32.Parse(x);
                if (y.Length > 0)
                {
                    // Packs the three components into one value. For example, [cf255,128,0] gives
                    // 0xFF << 16 | 0x80 << 8 | 0 = 0xFF8000, which becomes 0xFFFF8000 once the top
                    // byte is set. A component over 255 makes the result an error and leaves the
                    // top byte unset.
                    if (_colorScheme == DmsColorScheme.RGB888 || _colorScheme == DmsColorScheme.Rgb888Gamma22)
                    {
                        if (_validate && _currentForegroundColor > 255) result = DmsMultiSyntaxError.ColorOutOfRange;
                        _currentForegroundColor <<= 16;
                        UInt32 color = UInt32.Parse(y);
                        if (_validate && color > 255) result = DmsMultiSyntaxError.ColorOutOfRange;
                        _currentForegroundColor |= (color << 8);
                        color = UInt32.Parse(z);
                        if (_validate && color > 255) result = DmsMultiSyntaxError.ColorOutOfRange;
                        _currentForegroundColor |= color;
                        if (result == DmsMultiSyntaxError.NoError) _currentForegroundColor |= 0xFF000000;
                    }
                    else
                    {
                        if (_validate) result = DmsMultiSyntaxError.SyntaxError;
                    }
                }
                else
                {
                    if (_validate)
                    {
                        // Upper limits for the single-number form: 9 for the RGB schemes, 1 for
                        // monochrome and 255 for grayscale.
                        if (((_colorScheme == DmsColorScheme.RGB888 || _colorScheme == DmsColorScheme.Rgb888Gamma22) && _currentForegroundColor > 9)
                        ||	(_colorScheme == DmsColorScheme.RGB && _currentForegroundColor > 9)
                        ||	(_colorScheme == DmsColorScheme.Monochrome && _currentForegroundColor > 1)
                        ||	(_colorScheme == DmsColorScheme.Grayscale && _currentForegroundColor > 255))
                        {
                            result = DmsMultiSyntaxError.ColorOutOfRange;
                        }
                    }

                    // Single-number conversion. RGB schemes look up ColorClassicTable, where
                    // numbers past its end give 0. Monochrome maps 0 to the parameters' off color
                    // and anything else to the on color. Grayscale repeats the level in three
                    // bytes, e.g. 128 gives 0x808080 and then 0xFF808080.
                    if (_colorScheme == DmsColorScheme.RGB || _colorScheme == DmsColorScheme.RGB888 || _colorScheme == DmsColorScheme.Rgb888Gamma22)
                    {
                        _currentForegroundColor = _currentForegroundColor < ColorClassicTable.Length ? ColorClassicTable[_currentForegroundColor] : 0;
                    }
                    else if (_colorScheme == DmsColorScheme.Monochrome)
                    {
                        _currentForegroundColor = (_currentForegroundColor > 0) ? Parameters.GetMonochromeColorOn() : Parameters.GetMonochromeColorOff();
                    }
                    else if (_colorScheme == DmsColorScheme.Grayscale)
                    {
                        _currentForegroundColor = (_currentForegroundColor << 16) | (_currentForegroundColor << 8) | _currentForegroundColor;
                    }

                    if (result == DmsMultiSyntaxError.NoError) _currentForegroundColor |= 0xFF000000;
                }
            }
            else
            {
                // "[cf]" with no value clears the foreground to 0.
                _currentForegroundColor = 0;
            }

            // The same supported-color check as in ParseCb, run on the converted value.
            if (_validate && _currentForegroundColor != 0 && _currentForegroundColor != 0xFF000000)
            {
                if (Parameters.GetSupportedColorsArray(_colorScheme).Any() && !Parameters.GetSupportedColorsArray(_colorScheme).Contains(_currentForegroundColor))
                {
                    result = DmsMultiSyntaxError.ColorOutOfRange;
                }
            }

            return result;
        }

        /// <summary>
        /// Records a format element carrying the number x and a second value y, with y clamped
        /// according to x. The running state is copied onto the element but is not changed, so this
        /// tag does not alter _currentFont.
        /// </summary>
        protected DmsMultiSyntaxError ParseF(GroupCollection parameters)
        {
            string xgr = parameters["x"].Value;
            string ygr = parameters["y"].Value;

            int x = Int32.Parse(xgr);
            int y = 0;
            if (ygr.Length > 0)
            {
                y = Int32.Parse(ygr);
            }

            // y keeps its given value when it lies between 1 and the limit for x; otherwise it
            // takes a fallback value. For example, [f3,7] gives y 3, [f1] gives 5, [f6,5] gives 2,
            // and an unlisted x such as [f20] always gives 2.
            switch (x)
            {
                case 1:
                case 2:
                    y = (y != 0 && y <= 5) ? y : 5;
                    break;
                case 3:
                case 4:
                case 5:
                case 7:
                    y = (y != 0 && y <= 3) ? y : 3;
                    break;
                case 8:
                case 9:
                case 10:
                    y = (y != 0 && y <= 2) ? y : 2;
                    break;
                case 11:
                    y = (y != 0 && y <= 4) ? y : 4;
                    break;
                case 12:
                case 13:
                    y = (y != 0 && y <= 8) ? y : 8;
                    break;
                case 6:
                case 53:
                case 54:
                case 55:
                case 56:
                    y = (y != 0 && y <= 3) ? y : 2;
                    break;
                default:
                    y = 2;
                    break;
            }

            _currentLine.Elements.Add(
                new MultiFormat
                {
                    X = x,
                    Y = y,
                    Justification = _currentJustificationLine,
                    Spacing = _currentSpacing,
                    Font = _currentFont,
                    FlashOnFirst = _currentFlashOnFirst,
                    FlashOn = _currentFlashOn,
                    FlashOff = _currentFlashOff,
                    Background = _currentBackgroundColor,
                    Foreground = _currentForegroundColor
                });

            return DmsMultiSyntaxError.NoError;
        }

        /// <summary>
        /// Starts flashing. The regex puts the on value in group t and the off value in group o
        /// whichever comes first, so [flt5o3] and [flo3t5] both give on 5 and off 3. Only the
        /// leading letter decides FlashOnFirst. Missing values become -1, so a plain [fl] sets both
        /// times to -1.
        /// </summary>
        protected DmsMultiSyntaxError ParseFl(GroupCollection parameters)
        {
            String type = parameters["type"].Value;
            String o = parameters["o"].Value;
            String t = parameters["t"].Value;

            if ((type.Length > 0) && (type.ToUpper() == "O"))
            {
                _currentFlashOnFirst = false;
            }
            else
            {
                _currentFlashOnFirst = true;
            }

            if (t.Length > 0)
            {
                _currentFlashOn = Int32.Parse(t);
            }
            else
            {
                _currentFlashOn = -1;
            }

            if (o.Length > 0)
            {
                _currentFlashOff = Int32.Parse(o);
            }
            else
            {
                _currentFlashOff = -1;
            }

            return DmsMultiSyntaxError.NoError;
        }

        /// <summary>
        /// Ends flashing by restoring the reset values: FlashOnFirst true and both times 0. These
        /// differ from the -1 that a flash tag without values stores.
        /// </summary>
        protected DmsMultiSyntaxError ParseEfl(GroupCollection parameters)
        {
            _currentFlashOnFirst = true;
            _currentFlashOn = 0;
            _currentFlashOff = 0;

            return DmsMultiSyntaxError.NoError;
        }

        /// <summary>
        /// Sets or clears the font override for later text. An empty value returns to -1, so later
        /// text is checked against Parameters.Font.
        /// </summary>
        protected DmsMultiSyntaxError ParseFo(GroupCollection parameters)
        {
            var result = DmsMultiSyntaxError.NoError;
            String x = parameters["x"].Value;
            String c = parameters["c"].Value;

            if (x.Length > 0)
            {
                _currentFont = Int32.Parse(x);

                // When validating, a number outside 1..255 reports ColorOutOfRange. A font that
                // FontBuffer does not know then replaces that result with InvalidFont, because the
                // later assignment wins.
                if (_validate)
                {
                    if ((_currentFont < 1) || (_currentFont > 255))
                    {
                        result = DmsMultiSyntaxError.ColorOutOfRange;
                    }

                    if (FontBuffer.GetFont(_currentFont) == null)
                    {
                        result = DmsMultiSyntaxError.InvalidFont;
                    }

                    if (c.Length > 0)
                    {
                        Int32.Parse(c, NumberStyles.AllowHexSpecifier);
                    }
                }
            }
            else
            {
                _currentFont = -1;
            }

            return result;
        }

        /// <summary>
        /// Adds one character given as one to four hex digits, e.g. [hc41] adds the character with
        /// code 0x41. Code 0 is turned into code 1. The character merges into the previous
        /// character element under the same rule as ParseCa.
        /// </summary>
        protected DmsMultiSyntaxError ParseHc(GroupCollection parameters)
        {
            var result = DmsMultiSyntaxError.NoError;
            String x = parameters["x"].Value;

            Int32 xAscii = Int32.Parse(x, NumberStyles.AllowHexSpecifier);          // Converts hex string to Ascii value
            if (xAscii == 0) xAscii = 1;                                            // Char<0> = Char<1>
            String s = string.Format(CultureInfo.InvariantCulture, "{0}", (char)xAscii); // Converts Ascii value to actual character

            // Addition of a check to verify if the character is present in the font
            if (_validate && (x.Length > 0))
            {
                int fontNumber = _currentFont;
                if (fontNumber == -1)
                {
                    fontNumber = Parameters.Font;
                }

                FontBuffer buffer = FontBuffer.GetFont(fontNumber);
                if (buffer != null)
                {
                    // Pour le test d'arabe
                    if (!buffer.FontName.Contains("Arab") && !buffer.FontName.Contains("Hindi"))
                    {
                        if (buffer.GetCharacter(s[0]) == null)
                            result = DmsMultiSyntaxError.CharNotInFont;
                    }
                }
                else
                {
                    result = DmsMultiSyntaxError.InvalidFont;
                }
            }

            bool append = false;
            var lastItem = _currentLine.Elements.LastOrDefault() as MultiCharacters;
            if ((lastItem != null) &&
                (lastItem.Background == _currentBackgroundColor) &&
                (lastItem.FlashOff == _currentFlashOff) &&
                (lastItem.FlashOn == _currentFlashOn) &&
                (lastItem.Font == _currentFont) &&
                (lastItem.Foreground == _currentForegroundColor) &&
                (lastItem.Justification == _currentJustificationLine) &&
                (lastItem.Spacing == _currentSpacing))
            {
                lastItem.Text += s;
                append = true;
            }

            if (!append)
            {
                _currentLine.Elements.Add(new MultiCharacters { Text = s, Justification = _currentJustificationLine, Spacing = _currentSpacing, Font = _currentFont, FlashOnFirst = _currentFlashOnFirst, FlashOn = _currentFlashOn, FlashOff = _currentFlashOff, Background = _currentBackgroundColor, Foreground = _currentForegroundColor });
            }

            return result;
        }

        /// <summary>
        /// Sets line justification to 1..5, or back to DefaultOrForced when the value is empty.
        /// </summary>
        protected DmsMultiSyntaxError ParseJl(GroupCollection parameters)
        {
            var result = DmsMultiSyntaxError.NoError;
            String x = parameters["x"].Value;

            if (x.Length > 0)
            {
                int i = Int32.Parse(x);
                if (_validate)
                {
                    if (i < (int)JustificationLine.Default || i > (int)JustificationLine.Full)
                    {
                        result = DmsMultiSyntaxError.ColorOutOfRange;
                    }

                    // Once the line has content, justification may only move forward in the order
                    // left, center, right, and full is allowed only after full. DefaultOrForced on
                    // either side is first replaced by Parameters.JustificationLine. Center after
                    // left passes. Left after center returns JustificationChanged at once and
                    // leaves the running justification as it was.
                    if (_validate && _currentLine.Elements.Count > 0)
                    {
                        var current = _currentJustificationLine;
                        var next = (JustificationLine)i;
                        if (current == JustificationLine.DefaultOrForced)
                        {
                            current = Parameters.JustificationLine;
                        }

                        if (next == JustificationLine.DefaultOrForced)
                        {
                            next = Parameters.JustificationLine;
                        }

                        if ((next == JustificationLine.Full && current != JustificationLine.Full)
                        || (next == JustificationLine.Left && current != JustificationLine.Left)
                        || (next == JustificationLine.Center && (current != JustificationLine.Left && current != JustificationLine.Center))
                        || (next == JustificationLine.Right && (current != JustificationLine.Left && current != JustificationLine.Center && current != JustificationLine.Right)))
                        {
                            return DmsMultiSyntaxError.JustificationChanged;
                        }
                    }
                }

                _currentJustificationLine = (JustificationLine)i;
            }
            else
            {
                _currentJustificationLine = JustificationLine.DefaultOrForced;
            }

            return result;
        }

        /// <summary>
        /// Sets page justification to 1..4, or to Default when the value is empty. The running
        /// value changes even on a range error, but the page itself changes only on NoError. Pages
        /// created later by ParseNp copy the running value.
        /// </summary>
        protected DmsMultiSyntaxError ParseJp(GroupCollection parameters)
        {
            var result = DmsMultiSyntaxError.NoError;
            String x = parameters["x"].Value;
            if (x.Length > 0)
            {
                int i = Int32.Parse(x);
                if (_validate)
                {
                    if (i < 1 || i > 4)
                    {
                        result = DmsMultiSyntaxError.ColorOutOfRange;
                    }
                }

                _currentJustificationPage = (JustificationPage)i;
            }
            else
            {
                _currentJustificationPage = JustificationPage.Default;
            }

            if (result == DmsMultiSyntaxError.NoError)
            {
                _currentPage.Justification = _currentJustificationPage;
            }

            return result;
        }

        /// <summary>
        /// Only id 31 with a non-empty parameter builds an element. The first parameter character,
        /// lowercased, picks the kind, and the rest, split on commas, supplies its arguments. Any
        /// other id or letter is accepted and ignored.
        /// </summary>
        protected DmsMultiSyntaxError ParseMs(GroupCollection parameters)
        {
            String sx = parameters["x"].Value;
            String sy = parameters["y"].Value;

            int x = int.Parse(sx);

            MultiManufacturerString mMultiTag = null;
            MultiManufacturerStringElement mMultiTag2 = null;

            if (x == 31 && sy.Length >= 1)
            {
                char c = char.ToLower(sy[0]);
                string[] args = sy.Substring(1).Split(',');
                // For example, [ms31,r50,60] gives a radar trigger with V 50 and W 60 in the units
                // chosen by 'r'; 'k' is the same with the other units. A missing or malformed
                // argument throws out of ParseScript for every letter except 'w', whose failure is
                // swallowed and leaves no element.
                switch (c)
                {
                    case 'a': mMultiTag = new AutoFontManufacturerString(); break;
                    case 'w':
                        try
                        {
                            mMultiTag = new WordSpacingManufacturerString { Spacing = int.Parse(args[0]) };
                        }
                        catch
                        {
                        }
                        break;
                    case 'k':
                    case 'r': mMultiTag = new RadarTriggerManufacturerString { Units = ((c == 'r') ? RadarTriggerUnits.MpH : RadarTriggerUnits.KmH), V = Int32.Parse(args[0]), W = Int32.Parse(args[1]) }; break;
                    case 'z': mMultiTag = new AlarmTriggerManufacturerString { AlarmBits = (Alarms)int.Parse(args[0]) }; break;
                    case 'x': mMultiTag = new BeaconManufacturerString { Mode = (BeaconMode)int.Parse(args[0]), Frequency = Int32.Parse(args[1]) }; break;
                    case 't': mMultiTag2 = new TravelTimeManufacturerString { Route = int.Parse(args[0]) }; break;
                    case 'q': mMultiTag2 = new ServerVariableManufacturerString { String = sy.Substring(1) }; break;
                    case 'c': mMultiTag = new ConspicuityManufacturerString { Conspicuity = (ConspicuityFlags)int.Parse(args[0]) }; break;
                    case 'g': mMultiTag = new AnimationManufacturerString { Md5 = args[1] }; break;
                    default: break;
                }
            }

            // The page-level kinds go into the page's special elements. The travel-time and
            // server-variable kinds sit in the line like text and copy the running formatting. In
            // both cases String is set to the whole parameter, including the leading letter.
            if (mMultiTag != null)
            {
                mMultiTag.Id = x;
                mMultiTag.String = sy;
                _currentPage.SpecialElements.Add(mMultiTag);
            }
            else if (mMultiTag2 != null)
            {
                mMultiTag2.Id = x;
                mMultiTag2.String = sy;
                mMultiTag2.Justification = _currentJustificationLine;
                mMultiTag2.Spacing = _currentSpacing;
                mMultiTag2.Font = _currentFont;
                mMultiTag2.FlashOnFirst = _currentFlashOnFirst;
                mMultiTag2.FlashOn = _currentFlashOn;
                mMultiTag2.FlashOff = _currentFlashOff;
                mMultiTag2.Background = _currentBackgroundColor;
                mMultiTag2.Foreground = _currentForegroundColor;
                _currentLine.Elements.Add(mMultiTag2);
            }

            return DmsMultiSyntaxError.NoError;
        }

        /// <summary>
        /// The end tag is accepted so that parsing continues, but nothing is recorded.
        /// </summary>
        protected DmsMultiSyntaxError ParseEms(GroupCollection parameters)
        {
            return DmsMultiSyntaxError.NoError;
        }

        /// <summary>
        /// Adds moving text with the running formatting. The type is 'c' for circular or 'l' for
        /// linear, and digits after 'l' give the delay; the next letter is the direction. In
        /// [mvl5r100,2,40,ABC] the type is linear with delay 5, direction right, width 100, move 2
        /// and rate 40. The letter checks test both cases because the regex ignores case.
        /// </summary>
        protected DmsMultiSyntaxError ParseMv(GroupCollection parameters)
        {
            String t = parameters["t"].Value;
            String d = parameters["d"].Value;
            String w = parameters["w"].Value;
            String s = parameters["s"].Value;
            String r = parameters["r"].Value;
            String text = parameters["text"].Value;

            _currentLine.Elements.Add(
                new MultiMovingText
                {
                    Type = ((t[0] == 'l' || t[0] == 'L') ? MovingTextType.Linear : MovingTextType.Circular),
                    Delay = ((t[0] == 'l' || t[0] == 'L') && (t.Length > 1)) ? int.Parse(t.Substring(1)) : 0,
                    Direction = (d[0] == 'l' || d[0] == 'L') ? MovingTextDirection.Left : MovingTextDirection.Right,
                    Width = Int32.Parse(w),
                    Move = Int32.Parse(s),
                    Rate = Int32.Parse(r),
                    Text = text,
                    Justification = _currentJustificationLine,
                    Spacing = _currentSpacing,
                    Font = _currentFont,
                    FlashOnFirst = _currentFlashOnFirst,
                    FlashOn = _currentFlashOn,
                    FlashOff = _currentFlashOff,
                    Background = _currentBackgroundColor,
                    Foreground = _currentForegroundColor
                });

            return DmsMultiSyntaxError.NoError;
        }

        /// <summary>
        /// Starts a new line on the current page, and later text goes there. A number sets the line
        /// spacing, e.g. [nl3] gives 3; without one the spacing is -1.
        /// </summary>
        protected DmsMultiSyntaxError ParseNl(GroupCollection parameters)
        {
            String x = parameters["x"].Value;
            _currentLine = new MultiLine
                               {
                                   LineSpacing = x.Length > 0 ? Int32.Parse(x) : -1
                               };

            _currentPage.Lines.Add(_currentLine);

            return DmsMultiSyntaxError.NoError;
        }

        /// <summary>
        /// Starts a new page carrying the running page times, justification and background. The
        /// page is added to this script's Pages even inside a text rectangle, and _currentParser
        /// returns to this, so rectangle content ends here. When validating, exceeding
        /// Parameters.MaxPages is reported, but the page is still added.
        /// </summary>
        protected DmsMultiSyntaxError ParseNp(GroupCollection parameters)
        {
            var result = DmsMultiSyntaxError.NoError;

            if (_validate)
            {
                // Pages.Count + 1 is the count after adding, so with MaxPages 3 the fourth page
                // fails.
                if (this.Pages.Count + 1 > Parameters.MaxPages)
                {
                    result = DmsMultiSyntaxError.NumberOfPagesExceeded;
                }
            }

            _currentPage = new MultiPage { TimerOn = _currentTimeOn, TimerOff = _currentTimeOff, Justification = _currentJustificationPage, ColorBackground = _currentPageBackgroundColor };
            Pages.Add(_currentPage);

            _currentLine = new MultiLine();
            _currentPage.Lines.Add(_currentLine);

            _currentParser = this;
            return result;
        }

        /// <summary>
        /// Sets the page on and off times, and an absent value becomes -1. When validating, the on
        /// time must be 1..255 and the off time 0..255.
        /// </summary>
        protected DmsMultiSyntaxError ParseP(GroupCollection parameters)
        {
            var result = DmsMultiSyntaxError.NoError;
            String t = parameters["t"].Value;
            String o = parameters["o"].Value;
            if (t.Length > 0)
            {
                _currentTimeOn = Int32.Parse(t);
                if (_validate && (_currentTimeOn < 1 || _currentTimeOn > 255))
                {
                    result = DmsMultiSyntaxError.ColorOutOfRange;
                }
            }
            else
            {
                _currentTimeOn = -1;
            }

            if (o.Length > 0)
            {
                _currentTimeOff = Int32.Parse(o);
                if (_validate && (_currentTimeOff < 0 || _currentTimeOff > 255))
                {
                    result = DmsMultiSyntaxError.ColorOutOfRange;
                }
            }
            else
            {
                _currentTimeOff = -1;
            }

            _currentPage.TimerOn = _currentTimeOn;
            _currentPage.TimerOff = _currentTimeOff;

            // Inside a text rectangle, the nested script's last page also receives the times.
            if (_currentParser != this)
            {
                var page = _currentParser.Pages[_currentParser.Pages.Count - 1];
                page.TimerOn = _currentTimeOn;
                page.TimerOff = _currentTimeOff;
            }
            return result;
        }

        /// <summary>
        /// Sets character spacing for later text. [sc] with no number acts like the end tag and
        /// gives -1.
        /// </summary>
        protected DmsMultiSyntaxError ParseSc(GroupCollection parameters)
        {
            String x = parameters["x"].Value;

            if (x.Length > 0)
            {
                _currentSpacing = Int32.Parse(x);
            }
            else
            {
                _currentSpacing = -1;
            }

            return DmsMultiSyntaxError.NoError;
        }

        protected DmsMultiSyntaxError ParseEsc(GroupCollection parameters)
        {
            _currentSpacing = -1;

            return DmsMultiSyntaxError.NoError;
        }

        /// <summary>
        /// Places a graphic on the current page as a special element. The position defaults to (1,
        /// 1). The regex also allows -1 for each coordinate; AdaptScriptToSign later turns -1 into
        /// far-edge alignment and 0 into centering.
        /// </summary>
        protected DmsMultiSyntaxError ParseG(GroupCollection parameters)
        {
            var result = DmsMultiSyntaxError.NoError;
            String n = parameters["n"].Value;
            String sx = parameters["x"].Value;
            String sy = parameters["y"].Value;
            String c = parameters["c"].Value;

            int gfxNumber = Int32.Parse(n);
            int x = 1;
            int y = 1;

            if (_validate)
            {
                // Existence is checked only when a graphics list was supplied to the constructor.
                if (_graphics != null)
                {
                    if (_graphics.Find(delegate(Graphic T)
                                           {
                                               return T.Number == gfxNumber;
                                           }) == null)
                    {
                        result = DmsMultiSyntaxError.GraphicNotFound;
                    }
                }

                if (c.Length > 0)
                {
                    Int32.Parse(c, NumberStyles.AllowHexSpecifier);
                }
            }

            if (sx.Length > 0)
            {
                x = Int32.Parse(sx);
            }

            if (sy.Length > 0)
            {
                y = Int32.Parse(sy);
            }

            var mMultiGraphic = new MultiGraphic
            {
                Number = gfxNumber,
                X = x,
                Y = y
            };

            _currentPage.SpecialElements.Add(mMultiGraphic);

            // Each graphic number is recorded once in UsedGraphics, whichever page or rectangle it
            // appears in.
            if (!_usedGraphicsIndex.Contains(mMultiGraphic.Number))
            {
                _usedGraphicsIndex.Add(mMultiGraphic.Number);
            }
            return result;
        }

        /// <summary>
        /// The tag is still matched, but its parse throws. A script containing it therefore makes
        /// ParseScript throw NotSupportedException instead of returning an error code.
        /// </summary>
        protected DmsMultiSyntaxError ParseXy(GroupCollection parameters)
        {
            throw new NotSupportedException("Tag Multi XY is no longer supported");
        }

        /// <summary>
        /// Sets the page background with the same two forms and conversions as ParseCf. It then
        /// applies the result to the current page even when an error is returned.
        /// </summary>
        protected DmsMultiSyntaxError ParsePb(GroupCollection parameters)
        {
            var result = DmsMultiSyntaxError.NoError;
            String x = parameters["x"].Value;
            String y = parameters["y"].Value;
            String z = parameters["z"].Value;

            if (x.Length > 0)
            {
                _currentPageBackgroundColor = UInt32.Parse(x);
                if (y.Length > 0)
                {
                    if (_colorScheme == DmsColorScheme.RGB888 || _colorScheme == DmsColorScheme.Rgb888Gamma22)
                    {
                        if (_validate && _currentPageBackgroundColor > 255) result = DmsMultiSyntaxError.ColorOutOfRange;
                        _currentPageBackgroundColor <<= 16;
                        UInt32 color = UInt32.Parse(y);
                        if (_validate && color > 255) result = DmsMultiSyntaxError.ColorOutOfRange;
                        _currentPageBackgroundColor |= (color << 8);
                        color = UInt32.Parse(z);
                        if (_validate && color > 255) result = DmsMultiSyntaxError.ColorOutOfRange;
                        _currentPageBackgroundColor |= color;
                        if (result == DmsMultiSyntaxError.NoError) _currentPageBackgroundColor |= 0xFF000000;
                    }
                    else
                    {
                        if (_validate) result = DmsMultiSyntaxError.SyntaxError;
                    }
                }
                else
                {
                    if (_validate)
                    {
                        if (((_colorScheme == DmsColorScheme.RGB888 || _colorScheme == DmsColorScheme.Rgb888Gamma22) && _currentPageBackgroundColor > 9)
                        || (_colorScheme == DmsColorScheme.RGB && _currentPageBackgroundColor > 9)
                        || (_colorScheme == DmsColorScheme.Monochrome && _currentPageBackgroundColor > 1)
                        || (_colorScheme == DmsColorScheme.Grayscale && _currentPageBackgroundColor > 255))
                        {
                            result = DmsMultiSyntaxError.ColorOutOfRange;
                        }
                    }

                    if (_colorScheme == DmsColorScheme.RGB || _colorScheme == DmsColorScheme.RGB888 || _colorScheme == DmsColorScheme.Rgb888Gamma22)
                    {
                        _currentPageBackgroundColor = _currentPageBackgroundColor < ColorClassicTable.Length ? ColorClassicTable[_currentPageBackgroundColor] : 0;
                    }
                    else if (_colorScheme == DmsColorScheme.Monochrome)
                    {
                        _currentPageBackgroundColor = (_currentPageBackgroundColor > 0) ? Parameters.GetMonochromeColorOn() : Parameters.GetMonochromeColorOff();
                    }
                    else if (_colorScheme == DmsColorScheme.Grayscale)
                    {
                        _currentPageBackgroundColor = (_currentPageBackgroundColor << 16) | (_currentPageBackgroundColor << 8) | _currentPageBackgroundColor;
                    }

                    if (result == DmsMultiSyntaxError.NoError) _currentPageBackgroundColor |= 0xFF000000;
                }
            }
            else
            {
                _currentPageBackgroundColor = 0;
            }

            // A page background must come before any text rectangle and any line content on the
            // page; otherwise the matching error is returned. The supported-color check runs
            // afterwards and can replace that error with ColorOutOfRange.
            if (_validate)
            {
                if (_currentPage.TextRectangles.Count > 0)
                {
                    result = DmsMultiSyntaxError.NoPageBackgroundBeforeRectangles;
                }
                else if (_currentPage.Lines.Any(line => line.Elements.Count > 0))
                {
                    result = DmsMultiSyntaxError.NoPageBackgroundBeforeChars;
                }
            }

            if (_validate && _currentPageBackgroundColor != 0 && _currentPageBackgroundColor != 0xFF000000)
            {
                if (Parameters.GetSupportedColorsArray(_colorScheme).Any() && !Parameters.GetSupportedColorsArray(_colorScheme).Contains(_currentPageBackgroundColor))
                {
                    result = DmsMultiSyntaxError.ColorOutOfRange;
                }
            }

            _currentPage.ColorBackground = _currentPageBackgroundColor;

            return result;
        }

        /// <summary>
        /// Opens a text rectangle on this script's last page. Any previous rectangle is closed
        /// first. Nested pages are never added to Pages, so consecutive rectangles sit side by side
        /// on the same outer page instead of nesting.
        /// </summary>
        protected DmsMultiSyntaxError ParseTr(GroupCollection parameters)
        {
            _currentParser = this;
            _currentPage = Pages.Last();
            var result = DmsMultiSyntaxError.NoError;

            int x = int.Parse(parameters["x"].Value);
            int y = int.Parse(parameters["y"].Value);
            int sWidth = int.Parse(parameters["w"].Value);
            int sHeight = int.Parse(parameters["h"].Value);

            int actualWidth = sWidth;
            int actualHeight = sHeight;

            // A width of 0 extends to the right edge, e.g. x 10 on a 100-wide sign gives 91.
            if (actualWidth == 0)
                actualWidth = this.Width - (x - 1);

            if (actualHeight == 0)
                actualHeight = this.Height - (y - 1);

            // Checks that the rectangle's first and last pixels lie inside the sign, using 1-based
            // coordinates. [tr10,5,20,8] on a 100 by 30 sign ends at column 29 and row 12, so it
            // passes.
            if (_validate)
            {
                if (x > this.Width || x < 1
                    || y > this.Height || y < 1
                    || x + (actualWidth - 1) > this.Width
                    || y + (actualHeight - 1) > this.Height)
                {
                    result = DmsMultiSyntaxError.ColorOutOfRange;
                }
            }

            // The flash times are zeroed before the state is copied, so a rectangle never inherits
            // flashing, and the outer state keeps the zeroed values too.
            _currentFlashOn = 0; _currentFlashOff = 0;

            // The nested script gets the rectangle size and a zero-based offset (x 10 and y 5 give
            // X 9 and Y 4), and it inherits the running formatting. Its fresh page and line become
            // current, so every following tag fills the rectangle until [np] or the next [tr].
            _currentParser = new MultiScript(Parameters, SignType, _colorScheme, _graphics, actualWidth, actualHeight, x - 1, y - 1, _autoFontMappings);
            _currentParser.SetParams(_currentBackgroundColor, _currentPageBackgroundColor, _currentForegroundColor, _currentFont, _currentFlashOnFirst, _currentFlashOn, _currentFlashOff, _currentJustificationLine, _currentJustificationPage, _currentTimeOn, _currentTimeOff, _currentSpacing);
            _currentPage.TextRectangles.Add(_currentParser);
            _currentPage = new MultiPage();

            _currentParser.Pages.Add(_currentPage);
            _currentLine = new MultiLine();
            _currentPage.Lines.Add(_currentLine);

            return result;
        }

        /// <summary>
        /// Adds a filled color rectangle to the current page. The color is converted as in ParseCf,
        /// but into a local value that leaves the running state unchanged. On a color error nothing
        /// is added.
        /// </summary>
        protected DmsMultiSyntaxError ParseCr(GroupCollection parameters)
        {
            var result = DmsMultiSyntaxError.NoError;
            String rr = parameters["r"].Value;
            String gr = parameters["g"].Value;
            String br = parameters["b"].Value;

            uint r = UInt32.Parse(rr);

            if (gr.Length > 0)
            {
                if (_colorScheme == DmsColorScheme.RGB888 || _colorScheme == DmsColorScheme.Rgb888Gamma22)
                {
                    if (_validate && r > 255) result = DmsMultiSyntaxError.ColorOutOfRange;

                    r <<= 16;

                    UInt32 g = UInt32.Parse(gr);
                    if (_validate && g > 255) result = DmsMultiSyntaxError.ColorOutOfRange;
                    r |= (g << 8);

                    UInt32 b = UInt32.Parse(br);
                    if (_validate && b > 255) result = DmsMultiSyntaxError.ColorOutOfRange;
                    r |= b;
                }
                else
                {
                    if (_validate) result = DmsMultiSyntaxError.SyntaxError;
                }
            }
            else
            {
                if (_validate)
                {
                    if (((_colorScheme == DmsColorScheme.RGB888 || _colorScheme == DmsColorScheme.Rgb888Gamma22) && r > 9)
                    || (_colorScheme == DmsColorScheme.RGB && r > 9)
                    || (_colorScheme == DmsColorScheme.Monochrome && r > 1)
                    || (_colorScheme == DmsColorScheme.Grayscale && r > 255))
                    {
                        result = DmsMultiSyntaxError.ColorOutOfRange;
                    }
                }

                if (_colorScheme == DmsColorScheme.RGB || _colorScheme == DmsColorScheme.RGB888 || _colorScheme == DmsColorScheme.Rgb888Gamma22)
                {
                    r = r < ColorClassicTable.Length ? ColorClassicTable[r] : 0;
                }
                else if (_colorScheme == DmsColorScheme.Monochrome)
                {
                    r = (r > 0) ? Parameters.GetMonochromeColorOn() : Parameters.GetMonochromeColorOff();
                }
                else if (_colorScheme == DmsColorScheme.Grayscale)
                {
                    r = (r << 16) | (r << 8) | r;
                }
            }

            // Unlike a text rectangle, the stored X and Y stay 1-based, and only a zero width or
            // height is extended to the edge. The rectangle is added even when the bounds check
            // fails, but the error still ends parsing.
            if (result == DmsMultiSyntaxError.NoError)
            {
                r |= 0xFF000000;

                int x = int.Parse(parameters["x"].Value);
                int y = int.Parse(parameters["y"].Value);
                int sWidth = int.Parse(parameters["w"].Value);
                int sHeight = int.Parse(parameters["h"].Value);

                int actualWidth = sWidth;
                int actualHeight = sHeight;

                // As for a text rectangle, width 0 counts the start pixel, e.g. x 10 on a
                // 100-wide sign gives 91.
                if (actualWidth == 0)
                    actualWidth = this.Width - (x - 1);

                if (actualHeight == 0)
                    actualHeight = this.Height - (y - 1);

                if (_validate)
                {
                    if (x > this.Width || x < 1
                        || y > this.Height || y < 1
                        || x + (actualWidth - 1) > this.Width
                        || y + (actualHeight - 1) > this.Height)
                    {
                        result = DmsMultiSyntaxError.ColorOutOfRange;
                    }
                }

                if (_validate && r != 0 && r != 0xFF000000)
                {
                    if (Parameters.GetSupportedColorsArray(_colorScheme).Any() && !Parameters.GetSupportedColorsArray(_colorScheme).Contains(r))
                    {
                        result = DmsMultiSyntaxError.ColorOutOfRange;
                    }
                }

                // The foreground is the running text foreground at this point in the script.
                var mMultiColorRectangle = new MultiColorRectangle
                                               {
                                                   X = x,
                                                   Y = y,
                                                   W = actualWidth,
                                                   H = actualHeight,
                                                   Background = r,
                                                   Foreground = _currentForegroundColor
                                               };
                _currentPage.SpecialElements.Add(mMultiColorRectangle);
            }

            return result;
        }

        #endregion

        /// <summary>
        /// Liste des pages du MultiScript
        /// </summary>
        public List<MultiPage> Pages
        {
            // Replaced by a new list on every ParseScript. Each page holds its lines, its special
            // elements and its nested text-rectangle scripts.
            get;
            set;
        }

        /// <summary>
        /// Paramètres
        /// </summary>
        public MultiParameters Parameters
        {
            get;
            private set;
        }

        /// <summary>
        /// Panneau auquel le script s'adresse
        /// </summary>
        public DmsSignType SignType
        {
            get;
            private set;
        }

        /// <summary>
        /// Largeur
        /// </summary>
        public int Width
        {
            // The sign size for a top-level script and the rectangle size for a nested one. It is
            // 0 when the constructor that takes no size was used.
            get;
            private set;
        }

        /// <summary>
        /// Hauteur
        /// </summary>
        public int Height
        {
            get;
            private set;
        }

        /// <summary>
        /// X
        /// </summary>
        /// <remarks>Toujours 0 pour le Sign, voir :tr pour Quickstep2</remarks>
        public int X
        {
            // Set only by the rectangle constructor, e.g. [tr10,…] gives 9.
            get;
            private set;
        }

        /// <summary>
        /// Y
        /// </summary>
        /// <remarks>Toujours 0 pour le Sign, voir :tr pour Quickstep2</remarks>
        public int Y
        {
            get;
            private set;
        }

        /// <summary>
        /// Rebuilds the script text page by page. The old* variables record what has been written
        /// so far and are passed by reference, so each page's Format continues from the state the
        /// previous page left.
        /// </summary>
        public string ToString(bool alwaysInsertFont, bool useHexCharTag)
        {
            int oldFont = -1;
            int oldCharSpacing = -1;
            var oldBackground = 0U;
            var oldPageBackground = 0U;
            var oldForeground = 0U;
            var oldJustificationLine = JustificationLine.DefaultOrForced;
            var oldJustificationPage = JustificationPage.Default;
            int oldTimerOn = -1;
            int oldTimerOff = -1;
            uint monochromeColorOn = Parameters.GetMonochromeColorOn();
            uint monochromeColorOff = Parameters.GetMonochromeColorOff();

            var sb = new StringBuilder();
            foreach (MultiPage mp in Pages)
            {
                // A reference comparison with the first page object decides where "[np]" goes.
                if (mp != Pages[0]) sb.Append("[np]");

                // With alwaysInsertFont, the tracked font is reset to -1 before each page.
                if (alwaysInsertFont) oldFont = -1;
                mp.Format(sb, _colorScheme, useHexCharTag, ref monochromeColorOn, ref monochromeColorOff, ref oldJustificationLine, ref oldJustificationPage, ref oldFont, ref oldCharSpacing, ref oldBackground, ref oldPageBackground, ref oldForeground, ref oldTimerOn, ref oldTimerOff);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Writes without forced fonts and without hex-character tags.
        /// </summary>
        public override String ToString()
        {
            return ToString(false, false);
        }

        /// <summary>
        /// The same page walk as ToString, but it writes into the caller's builder and continues
        /// the caller's tracking state instead of starting fresh. No font reset is done.
        /// </summary>
        public void Format(StringBuilder sb, DmsColorScheme colorScheme, bool useHexCharTag, ref uint monochromeColorOn, ref uint monochromeColorOff, ref JustificationLine oldJustificationLine, ref JustificationPage oldJustificationPage, ref int oldFont, ref int oldCharSpacing, ref uint oldBackground, ref uint oldPageBackground, ref uint oldForeground, ref int oldTimerOn, ref int oldTimerOff)
        {
            foreach (MultiPage mp in Pages)
            {
                if (mp != Pages[0]) sb.Append("[np]");

                mp.Format(sb, _colorScheme, useHexCharTag, ref monochromeColorOn, ref monochromeColorOff, ref oldJustificationLine, ref oldJustificationPage, ref oldFont, ref oldCharSpacing, ref oldBackground, ref oldPageBackground, ref oldForeground, ref oldTimerOn, ref oldTimerOff);
            }
        }

        /// <summary>
        /// Parses with the formatting reset and no validation, and drops the error position.
        /// </summary>
        public DmsMultiSyntaxError ParseScript(String multiScript)
        {
            var errorIndex = 0;
            return this.ParseScript(multiScript, ref errorIndex, true);
        }

        /// <summary>
        /// Like the overload above, but lets the caller turn validation on.
        /// </summary>
        public DmsMultiSyntaxError ParseScript(String multiScript, bool validate)
        {
            var errorIndex = 0;
            return this.ParseScript(multiScript, ref errorIndex, true, validate);
        }

        /// <summary>
        /// Analyse un MultiScript et le stocke dans la liste des pages
        /// </summary>
        /// <param name="multiScript">le code multiscript en question</param>
        /// <param name="errorIndex">Si un message d'erreur est lancé, cette variable indique à l'appellant la position a laquelle l'erreur a eu lieu</param>
        /// <param name="resetDefault">Si true, les valeurs par défaut sont renvoyées a zéro pour l'analyse du texte.</param>
        /// <returns>Renvoi le code d'erreur de syntaxe</returns>
        public DmsMultiSyntaxError ParseScript(String multiScript, ref int errorIndex, bool resetDefault = true, bool validate = false)
        {
            // Each call starts a new parse: the validation flag, the receiving script, the
            // used-graphics list and the page list are all reset. With resetDefault false, the
            // running formatting carries over from an earlier parse or from SetParams.
            _validate = validate;
            _currentParser = this;

            int index = 0;
            _usedGraphicsIndex.Clear();

            if (resetDefault)
            {
                _currentBackgroundColor = 0;
                _currentPageBackgroundColor = 0;
                _currentForegroundColor = 0;
                _currentFont = -1;
                _currentFlashOnFirst = true;
                _currentFlashOn = 0;
                _currentFlashOff = 0;
                _currentJustificationLine = JustificationLine.DefaultOrForced;
                _currentJustificationPage = JustificationPage.Default;
                _currentTimeOn = -1;
                _currentTimeOff = -1;
                _currentSpacing = -1;
            }

            // The first page and line exist before any tag is read, so text at the very start
            // needs no page or line tag. An empty script still yields one page with one empty
            // line.
            Pages = new List<MultiPage>();
            _currentPage = new MultiPage();
            _currentLine = new MultiLine();

            _currentPage.TimerOn = _currentTimeOn;
            _currentPage.TimerOff = _currentTimeOff;
            _currentPage.Justification = _currentJustificationPage;
            _currentPage.ColorBackground = _currentPageBackgroundColor;
            _currentPage.Lines.Add(_currentLine);

            Pages.Add(_currentPage);

            var result = DmsMultiSyntaxError.NoError;
            // Each step tries parsers until one matches at index. result is primed with
            // SyntaxError, so text that no parser accepts, such as a newline or an unknown tag
            // after '[', stops the loop with that error.
            while (index < multiScript.Length && result == DmsMultiSyntaxError.NoError)
            {
                result = DmsMultiSyntaxError.SyntaxError;
                foreach (KeyValuePair<String, MultiFieldParser> field in _syntax)
                {
                    if (field.Value.Match(multiScript, ref index, ref result)) break;
                }
                if (result != DmsMultiSyntaxError.NoError) break;
            }

            // errorIndex is the index where the failing text or tag begins, plus one for every
            // error except CharNotInFont. For example, "[cb1]" followed by an unknown tag at index
            // 5 reports 6.
            if (result != DmsMultiSyntaxError.NoError)
            {
                errorIndex = index;

                //point the exact char causing the offense
                if (result != DmsMultiSyntaxError.CharNotInFont)
                    errorIndex++;

                return result;
            }

            return result;
        }

        /// <summary>
        /// Collects line elements whose runtime type is exactly T, so subclasses of T are left out.
        /// Only the lines of this script's own pages are searched, not the lines inside text
        /// rectangles.
        /// </summary>
        public List<T> GetContentOfType<T>() where T : MultiContent
        {
            var result = new List<T>();

            foreach (MultiLine mMultiLine in Pages.SelectMany(page => page.Lines))
                result.AddRange(mMultiLine.Elements.Where(element => element.GetType() == typeof(T)).Cast<T>());

            return result;
        }

        /// <summary>
        /// Unlike GetContentOfType, OfType also returns elements of types derived from T. Only
        /// page-level special elements are searched.
        /// </summary>
        public List<T> GetSpecialElementOfType<T>() where T : MultiTag
        {
            var result = new List<T>();
            foreach (MultiPage mp in Pages)
            {
                result.AddRange(mp.SpecialElements.OfType<T>());
            }

            return result;
        }

        /// <summary>
        /// Removes from every page each special element that is a T, including derived types.
        /// </summary>
        public void RemoveSpecialElementOfType<T>() where T : MultiTag
        {
            foreach (MultiPage mp in Pages)
            {
                mp.SpecialElements.RemoveAll(t => t is T);
            }
        }


        /// <summary>
        /// Overwrites the whole running formatting state; ParseTr uses it to hand its state to a
        /// nested script. A later ParseScript with resetDefault true discards these values.
        /// </summary>
        public void SetParams(uint currentBackgroundColor, uint currentPageBackgroundColor, uint currentForegroundColor, int currentFont, bool currentFlashOnFirst, int currentFlashOn, int currentFlashOff, JustificationLine currentJustificationLine, JustificationPage currentJustificationPage, int currentTimeOn, int currentTimeOff, int currentSpacing)
        {
            this._currentBackgroundColor = currentBackgroundColor;
            this._currentPageBackgroundColor = currentPageBackgroundColor;
            this._currentForegroundColor = currentForegroundColor;
            this._currentFont = currentFont;
            this._currentFlashOnFirst = currentFlashOnFirst;
            this._currentFlashOn = currentFlashOn;
            this._currentFlashOff = currentFlashOff;
            this._currentJustificationLine = currentJustificationLine;
            this._currentJustificationPage = currentJustificationPage;
            this._currentTimeOn = currentTimeOn;
            this._currentTimeOff = currentTimeOff;
            this._currentSpacing = currentSpacing;
        }

        /// <summary>
        /// Sets every element of the line to the given font and spacing, then reports whether the
        /// measured line width fits. The change stays on the line whether or not it fits, so the
        /// caller's last attempt is what remains.
        /// </summary>
        private bool SetFontSpacingAndFits(MultiLine line, int fontNumber, int charSpacing, int width)
        {
            foreach (MultiContent element in line.Elements)
            {
                element.Font = fontNumber;
                element.Spacing = charSpacing;
            }

            int? triggers;
            return Matrix.GetLineWidth(Parameters, line, this.SignType, width, out triggers) <= width;
        }

        /// <summary>
        /// Replaces spaces in a character element with spacing values. The first run of spaces is
        /// cut out, the next character gets its own element whose Spacing is spacing times the
        /// number of removed spaces, and the rest becomes a further element handled recursively.
        /// With spacing 3, "AB  CD EF" becomes "AB", "C" with Spacing 6 and NbWordSpacing 2, then
        /// "D", "E" with Spacing 3, and "F".
        /// </summary>
        private static void ReplaceSpacesWithSpacings(MultiLine line, MultiCharacters characterGroup, int spacing)
        {
            int spaceIndex = characterGroup.Text.IndexOf(" ", StringComparison.Ordinal);
            // Non-positive spacing, or text without a space, leaves the element unchanged.
            if (spacing <= 0 || spaceIndex == -1)
            {
                return;
            }

            int nbSpaces;
            for (nbSpaces = 1; characterGroup.Text.Length > (spaceIndex + nbSpaces) && characterGroup.Text[spaceIndex + nbSpaces] == ' '; nbSpaces++)
            {
            }

            string before = characterGroup.Text.Substring(0, spaceIndex);
            string afterSpaces = characterGroup.Text.Substring(spaceIndex + nbSpaces);

            string singleSpaceChar;
            // Trailing spaces leave an element with empty text that still carries the spacing.
            if (afterSpaces.Length > 0)
            {
                singleSpaceChar = afterSpaces.First().ToString(CultureInfo.InvariantCulture);
                afterSpaces = afterSpaces.Remove(0, 1);
            }
            else
            {
                singleSpaceChar = string.Empty;
            }

            characterGroup.Text = before;
            List<MultiCharacters> inserts = new List<MultiCharacters>
                                                {
                                                    new MultiCharacters
                                                        {
                                                            Background = characterGroup.Background,
                                                            FlashOff = characterGroup.FlashOff,
                                                            FlashOn = characterGroup.FlashOn,
                                                            FlashOnFirst = characterGroup.FlashOnFirst,
                                                            Font = characterGroup.Font,
                                                            Foreground = characterGroup.Foreground,
                                                            Justification = characterGroup.Justification,
                                                            Spacing = spacing * nbSpaces,
                                                            Text = singleSpaceChar,
                                                            NbWordSpacing = nbSpaces,
                                                            WordSpacingWidth = spacing
                                                        }
                                                };
            if (afterSpaces.Length > 0)
            {
                inserts.Add(new MultiCharacters
                                {
                                    Background = characterGroup.Background,
                                    FlashOff = characterGroup.FlashOff,
                                    FlashOn = characterGroup.FlashOn,
                                    FlashOnFirst = characterGroup.FlashOnFirst,
                                    Font = characterGroup.Font,
                                    Foreground = characterGroup.Foreground,
                                    Justification = characterGroup.Justification,
                                    Spacing = characterGroup.Spacing,
                                    Text = afterSpaces
                                });
            }
            // Inserting right after the original keeps reading order. Later spaces are reached
            // only through the recursion on the new tail element.
            line.Elements.InsertRange(line.Elements.IndexOf(characterGroup) + 1, inserts);
            if (afterSpaces.Length > 0)
            {
                ReplaceSpacesWithSpacings(line, inserts[1], spacing);
            }
        }

        /// <summary>
        /// Returns this unchanged when no page has a word-spacing tag. Otherwise it works on a copy
        /// parsed from this script's text, so this script is not modified.
        /// </summary>
        public MultiScript PerformWordSpacing(bool alwaysInsertFont, bool useHexCharTag, int width)
        {
            //If Word spacing is is not in the script returns self
            if (!Pages.Any(t => t.SpecialElements.Any(u => u.TagType == MultiTagTypes.WordSpacingManufacturerString)))
                return this;

            // The copy's pages are new objects, so tags can be removed and elements split freely.
            MultiScript ms = new MultiScript(Parameters, SignType, _colorScheme, _autoFontMappings, _graphics);
            ms.ParseScript(ToString(alwaysInsertFont, useHexCharTag));

            foreach (var page in ms.Pages)
            {
                WordSpacingManufacturerString wordSpacingTag =
                    page.SpecialElements.OfType<WordSpacingManufacturerString>().FirstOrDefault();

                if (wordSpacingTag != null)
                {
                    foreach (MultiLine line in page.Lines)
                    {
                        // ToArray takes a snapshot because ReplaceSpacesWithSpacings inserts into
                        // the same list. Only the first word-spacing tag of a page is applied and
                        // then removed.
                        foreach (
                            MultiCharacters characterGroup in
                                line.Elements.OfType<MultiCharacters>().Where(t => t.Text.Contains(" ")).ToArray())
                        {
                            ReplaceSpacesWithSpacings(line, characterGroup, wordSpacingTag.Spacing);
                        }
                    }

                    page.SpecialElements.Remove(wordSpacingTag);
                }
            }
            return ms;
        }

        /// <summary>
        /// On pages that carry the auto-font tag, fits each line to width by trying the configured
        /// font and spacing pairs, falling back to smaller word spacing. Without such a tag on any
        /// page it goes straight to PerformWordSpacing. All work is done on a re-parsed copy, which
        /// is returned.
        /// </summary>
        public MultiScript PerformAutoFont(bool alwaysInsertFont, bool useHexCharTag, int width)
        {
            //If AutoFont is not in the script returns self
            if (!Pages.Any(t => t.SpecialElements.Any(u => u.TagType == MultiTagTypes.AutoFontManufacturerString)))
                return PerformWordSpacing(alwaysInsertFont, useHexCharTag, width);

            string fontMappings = this._autoFontMappings ?? string.Empty;

            var ms = new MultiScript(this.Parameters, this.SignType, this._colorScheme, fontMappings, this._graphics);
            ms.ParseScript(this.ToString(alwaysInsertFont, useHexCharTag));

            uint monochromeColorOn = Parameters.GetMonochromeColorOn();
            uint monochromeColorOff = Parameters.GetMonochromeColorOff();

            // Parses the mappings into [font, spacing] pairs: "3-2,1-1" gives [3,2] then [1,1],
            // tried in that order. A part that is not an integer makes int.Parse throw. An empty
            // mapping yields no pairs, so lines stay as they are and only the tag is removed.
            var fontData = fontMappings.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(t => t.Split('-').Select(int.Parse).ToArray()).ToArray();
            // Pages and lines are iterated over snapshots because the loop replaces them by index.
            foreach (var page in ms.Pages.ToArray())
            {
                var autoFontTag = page.SpecialElements.FirstOrDefault(u => u.TagType == MultiTagTypes.AutoFontManufacturerString);
                if (autoFontTag != null)
                {
                    foreach (var line in page.Lines.ToArray())
                    {
                        foreach(var fontSpacingPair in fontData)
                        {
                            // The first pair whose font and spacing make the line fit ends the
                            // search for this line. If none fits, the line keeps the last pair
                            // tried, as SetFontSpacingAndFits leaves it.
                            if (SetFontSpacingAndFits(line, fontSpacingPair[0], fontSpacingPair[1], width))
                            {
                                break;
                            }
                            else
                            {
                                var firstElement = line.Elements.FirstOrDefault();
                                if (firstElement != null)
                                {
                                    bool fit = false;
                                    // Fallback: word spacing starts one below the width of the
                                    // space character (code 32) in the first element's font and
                                    // steps down while it stays above the pair's spacing. The
                                    // do-while always tries once, so a space width of 5 with pair
                                    // spacing 2 tries 4 and then 3.
                                    var fractionalAdvanceWidth = FontBuffer.GetCharacter(firstElement.Font, 32).Width - 1;
                                    do
                                    {
                                        // The line is rebuilt as its own one-page script so that
                                        // its spaces can be split. A fitting result replaces the
                                        // line in the page.
                                        var testLine = new MultiScript(Parameters, SignType, _colorScheme, fontMappings, _graphics);
                                        testLine.ParseScript(line.ToString(_colorScheme, useHexCharTag, ref monochromeColorOn, ref monochromeColorOff));
                                        testLine.Pages[0].SpecialElements.Add(new WordSpacingManufacturerString { Spacing = fractionalAdvanceWidth });
                                        // The spacing that is applied comes from the word-spacing
                                        // tag added just above.
                                        testLine = testLine.PerformWordSpacing(alwaysInsertFont, useHexCharTag, fractionalAdvanceWidth);

                                        int? triggers;
                                        if (Matrix.GetLineWidth(Parameters, testLine.Pages[0].Lines[0], SignType, width, out triggers) <= width)
                                        {
                                            page.Lines[page.Lines.IndexOf(line)] = testLine.Pages[0].Lines[0];
                                            fit = true;
                                            break;
                                        }

                                        fractionalAdvanceWidth--; // Loop down to fontSpacingPair[1] min tracking value
                                    } while (fractionalAdvanceWidth > fontSpacingPair[1]);
                                    if (fit)
                                    {
                                        break;
                                    }
                                }

                            }
                        }
                        

                    }
                    // The auto-font tag is removed once its lines are processed, so it is not
                    // written out again.
                    page.SpecialElements.Remove(autoFontTag);
                }
                else
                {
                    // Pages without auto-font but with a word-spacing tag are rebuilt alone
                    // through PerformWordSpacing and swapped in by index.
                    var wordSpacing = page.SpecialElements.FirstOrDefault(u => u.TagType == MultiTagTypes.WordSpacingManufacturerString);
                    if(wordSpacing !=null)
                    {
                        var testLine = new MultiScript(Parameters, SignType, _colorScheme, fontMappings, _graphics);
                        testLine.ParseScript(page.ToString(_colorScheme, useHexCharTag, ref monochromeColorOn, ref monochromeColorOff)); 
                        testLine = testLine.PerformWordSpacing(alwaysInsertFont, useHexCharTag, width);
                        ms.Pages[ms.Pages.IndexOf(page)] = testLine.Pages[0];
                    }
                }
            
            }
            return ms;
        }

        public static Message AdaptScriptToSign(Message original, VmsTemplate template, MultiParameters parameters, IEnumerable<Module> modules)
        {
            // Adapts with replaceDefaults set to true.
            return AdaptScriptToSign(original, template, parameters, modules, true);
        }

        /// <summary>
        /// Returns a Message object with an updated MultiScript adapted for the template (sign size), 
        /// other fields are copies from the original message given as a parameter.
        /// </summary>
        /// <param name="original">Original message to adapt to the sign's template</param>
        /// <param name="template">Current template</param>
        /// <param name="parameters">Current parameters</param>
        /// <param name="modules">Modules in the Device</param>
        /// <returns></returns>
        public static Message AdaptScriptToSign(Message original, VmsTemplate template, MultiParameters parameters, IEnumerable<Module> modules, bool replaceDefaults)
        {
            // result is the message that is returned, and every script and graphics change below
            // is made on it.
            var result = SerializableClone.Clone(original);
            var ms = new MultiScript(parameters, template);
            ms.ParseScript(result.Script);

            // A fixed list of template names, one of them counted only when no module model
            // contains a given string, selects plain characters instead of hex-character tags in
            // the output.
            bool isDmsTemplateJr3and4 =
                (template.Name == "DAK30x70") ||
                (template.Name == "DAK27x90") ||
                (template.Name == "DAK36x90") ||
                (template.Name.Contains("DAK36x140") && (modules == null || !modules.Any(t => t.Model.Contains("DD3026316 - VFC")))) ||
                (template.Name == "DAK36x144") ||
                (template.Name == "DAK36x75") ||
                (template.Name == "DAK36x84") ||
                (template.Name == "DAK36x72");

            bool useHexCharTag = !isDmsTemplateJr3and4;

            // For this one template, every line spacing is forced to 0 before further processing.
            if (template.Name == "DAK30x70")
            {
                // Force line(row) spacing to 0 for JR3 and JR4
                foreach (MultiPage page in ms.Pages)
                    foreach (MultiLine line in page.Lines)
                        line.LineSpacing = 0;
            }

            // modulesArray is null when modules is null, and every later use is guarded by a null
            // check on modules or modulesArray.
            var modulesArray = modules as Module[] ?? modules?.ToArray();

            // Fonts are written on every page when any module's model equals a fixed string, and
            // the fit width is the template width.
            ms = ms.PerformAutoFont(modules != null && modulesArray.Any(t => t.Model == "Montego"), useHexCharTag, template.Width);

            // For flagged templates whose single module has a matching model name (ignoring case)
            // and a version below the class's version constant, the script is reduced to plain
            // text. The steps are: clear special elements, remove empty lines, drop non-character
            // elements, empty the graphics. Lines emptied by the third step are kept.
            if (template.IsQuickStep)
            {
                var quickstep = modulesArray != null ? modulesArray.Count() == 1 ? modulesArray.Single() : null : null; // Quickstep is the only one module
                if (quickstep != null && quickstep.Model.ToUpper() == "QUICKSTEP" && DeviceUtility.ParseVersion(quickstep.Version) < QuickStepVersionPourCleanMultiScript)
                {
                    // We want only display text with certains tags for quickstep
                    foreach (var p in ms.Pages)
                    {
                        p.SpecialElements.Clear();
                        p.Lines.RemoveAll(e => e.Elements.Count == 0);
                        foreach (MultiLine l in p.Lines)
                        {
                            l.Elements.RemoveAll(u => u.TagType != MultiTagTypes.Characters);
                        }
                    }
                    result.Graphics = new Collection<Graphic>();
                }
            }

            // These two sign types get a rebuilt script. Line spacing is reset, graphics are
            // dropped from lines, fonts are forced, and short lines are centered with spaces.
            // Centering counts character cells: template width divided by card width, e.g. 120 / 6
            // = 20.
            if (template.SignType == DmsSignType.ISign || template.SignType == DmsSignType.LsRs232)
            {
                // We will transform this script to display it correctly on the sign
                int boardCharWidth = template.Width / template.CardWidth;

                var updatedMs = new MultiScript(parameters, template.SignType, template.ColorScheme, template.AutoFontMappings);
                foreach (MultiPage page in ms.Pages)
                {
                    var p = new MultiPage { TimerOn = page.TimerOn, TimerOff = page.TimerOff, ColorBackground = page.ColorBackground };

                    // A Default page justification is first resolved to the parameters' value. A
                    // centering or new-line justification on a page with more than one line
                    // becomes JustLine. With replaceDefaults false, a result equal to the
                    // parameter default is set back to Default.
                    var justification = page.Justification;
                    if (justification == JustificationPage.Default) justification = parameters.JustificationPage;
                    if ((justification == JustificationPage.CenterLines || justification == JustificationPage.NewLine) && (page.Lines.Count > 1))
                    {
                        p.Justification = JustificationPage.JustLine;
                    }
                    else
                    {
                        p.Justification = justification;
                    }

                    if (!replaceDefaults && p.Justification == parameters.JustificationPage)
                    {
                        p.Justification = JustificationPage.Default;
                    }

                    foreach (var tag in page.SpecialElements)
                    {
                        p.SpecialElements.Add(tag);
                    }

                    foreach (MultiLine line in page.Lines)
                    {
                        var l = new MultiLine();

                        // Line spacing is forced to 0, except for templates whose name starts with
                        // either of two prefixes.
                        if ((!template.Name.StartsWith("SES")) && (!template.Name.StartsWith("PSC")))
                            l.LineSpacing = 0;

                        // lineLength estimates the cells used: one per text character, the format
                        // element's Y value, and 2 for each kept travel-time, radar or
                        // server-variable element. Moving text adds nothing but has its timings
                        // recomputed. Graphic and XY elements are dropped.
                        int lineLength = 0;
                        MultiContent lasttag = null;
                        foreach (var tag in line.Elements)
                        {
                            bool addToLine = true;
                            switch (tag.TagType)
                            {
                                case MultiTagTypes.Characters:
                                    lineLength += (tag as MultiCharacters).Text.Length;
                                    break;
                                case MultiTagTypes.Format:
                                    if (template.IsQuickStep)
                                        addToLine = false;
                                    else
                                        lineLength += (tag as MultiFormat).Y;
                                    break;
                                case MultiTagTypes.MovingText:
                                    // TimerOn is scaled by 0.1 here and multiplied by 10 inside
                                    // CalculateMovingTextTimings. -1 passes through unchanged and
                                    // selects the parameters' page time.
                                    CalculateMovingTextTimings(line, parameters, template.SignType, page.TimerOn == -1 ? -1 : page.TimerOn * 0.1, template.Width);
                                    break;
                                case MultiTagTypes.Graphic:
                                case MultiTagTypes.Xy:
                                    addToLine = false;
                                    break;
                                case MultiTagTypes.TravelTimeManufacturerString:
                                case MultiTagTypes.RadarManufacturerString:
                                case MultiTagTypes.ServerVariableManufacturerString:
                                    if (template.IsQuickStep)
                                        addToLine = false;
                                    else
                                        lineLength += 2;
                                    break;
                                case MultiTagTypes.ManufacturerString:
                                case MultiTagTypes.AlarmManufacturerString:
                                     if (template.IsQuickStep)
                                        addToLine = false;
                                    break;
                                default:
                                    break;
                            }
 
                            // Kept elements lose their spacing, and any explicit font is replaced
                            // by Parameters.Font, while -1 stays -1. The same element objects are
                            // shared between the old line and the new one.
                            if (addToLine)
                            {
                                lasttag = tag;
                                tag.Spacing = 0;
                                if (tag.Font != -1) tag.Font = parameters.Font;
                                l.Elements.Add(tag);
                            }
                        }

                        // Only non-empty lines shorter than the board are centered. Elements with
                        // Default or Full justification become Left and trigger padding. With 20
                        // cells and 5 used, (20 - 5) / 2 = 7 spaces are put in front. The padding
                        // uses the last kept element's colors, flash and font. lasttag is never
                        // null here because a positive lineLength comes only from kept elements.
                        if ((lineLength > 0) && (lineLength < boardCharWidth))
                        {
                            bool centered = false;

                            foreach (var tag in line.Elements)
                            {
                                if ((tag.Justification == JustificationLine.Default) || (tag.Justification == JustificationLine.Full))
                                {
                                    tag.Justification = JustificationLine.Left;
                                    centered = true;
                                }
                                else if (!replaceDefaults && tag.Justification == parameters.JustificationLine)
                                {
                                    // With replaceDefaults false, a justification equal to the
                                    // parameter default is written as DefaultOrForced instead.
                                    tag.Justification = JustificationLine.DefaultOrForced;
                                }
                            }

                            if (centered)
                            {
                                var newTag = new MultiCharacters { Background = lasttag.Background, Foreground = lasttag.Foreground, FlashOn = lasttag.FlashOn, FlashOff = lasttag.FlashOff, Font = lasttag.Font, Spacing = 0, Text = new String(' ', ((boardCharWidth - lineLength) / 2)) };
                                l.Elements.Insert(0, newTag);
                            }
                        }

                        p.Lines.Add(l);
                    }
                    updatedMs.Pages.Add(p);
                }

                ms = updatedMs;
            }

            // Graphic positions are corrected unless a module whose model contains a fixed marker
            // fails the version check at 2.0. In that case every graphic is put at (1, 1).
            bool correctionfirmwareMontego = true;

            if (modules != null)
            {
                var tmg = modulesArray.FirstOrDefault(u => u.Model.Contains("TMG"));
                if (tmg != null)
                {
                    correctionfirmwareMontego = DeviceUtility.IsTmgVersionOverOrEqual(modulesArray, 2, 0, false);
                }
            }

            // Case where the message contains graphics
            foreach (var page in ms.Pages)
            {
                foreach (var graph in page.SpecialElements.Where(tag => tag.TagType == MultiTagTypes.Graphic).Cast<MultiGraphic>())
                {
                    if (!correctionfirmwareMontego)
                    {
                        // set to (1, 1)
                        graph.X = 1;
                        graph.Y = 1;
                    }
                    else
                    {
                        // A missing graphics list or an unknown graphic number stops processing of
                        // the remaining graphics on this page and leaves their positions
                        // unchanged.
                        if (result.Graphics == null)
                            break;

                        var image = result.Graphics.ToList().Find(t => t.Number == graph.Number);
                        if (image == null)
                            break;

                        int x = graph.X;
                        int y = graph.Y;

                        // In 1-based coordinates, 0 centers the image and -1 aligns it to the far
                        // edge. A 40-wide image on a 100-wide sign gets x 31 when centered and 61
                        // when right-aligned. When the image is not smaller than the sign, either
                        // value is clamped up to 1.
                        if (x == 0 && image.Width < template.Width)
                        {
                            x = (template.Width - image.Width) / 2 + 1;
                        }

                        if (y == 0 && image.Height < template.Height)
                        {
                            y = (template.Height - image.Height) / 2 + 1;
                        }

                        if (x == -1 && image.Width < template.Width)
                        {
                            x = template.Width - image.Width + 1;
                        }

                        if (y == -1 && image.Height < template.Height)
                        {
                            y = template.Height - image.Height + 1;
                        }

                        graph.X = Math.Max(1, x);
                        graph.Y = Math.Max(1, y); 
                    }
                }

                // Equalize times on or off for Solartech when one is at -1 and the other isn't for each page
                if (template.Name.Contains("Solartech"))
                {
                    // For templates whose name contains a fixed string, a page with only one of
                    // its two times set gets the other time from the parameters.
                    if (page.TimerOn == -1 && page.TimerOff > -1)
                    {
                        page.TimerOn = parameters.PageOnTime;
                    }
                    else if (page.TimerOff == -1 && page.TimerOn > -1)
                    {
                        page.TimerOff = parameters.PageOffTime;
                    }
                }
            }

            // The final text is written from the adapted script, using the same forced-font rule
            // as the auto-font step.
            result.Script = ms.ToString(modules != null && modulesArray.Any(t => t.Model == "Montego"), useHexCharTag);

            // For these two sign types, zero character-spacing tags are removed from the written
            // text.
            if (template.SignType == DmsSignType.ISign || template.SignType == DmsSignType.LsRs232)
                result.Script = result.Script.Replace("[sc0]", string.Empty);
            
            // Temporary fix: For dak signs, we want to put all graphics number to 1,2,3, etc.
            if (template.Name.ToLower().Contains("dak") && result.Graphics != null)
            {
                // For templates whose lowercased name contains a fixed string, graphics are
                // renumbered 1, 2, 3 in list order, and each "[gN" prefix in the script is mapped
                // to its new number. An old number that appears twice keeps its first mapping,
                // though each graphic still gets a new number.
                int number = 1;
                var dicoReplace = new Dictionary<string, string>();
                foreach (var graphic in result.Graphics)                
                {
                    if (!dicoReplace.ContainsKey(String.Format("[g{0}", graphic.Number)))
                        dicoReplace.Add(String.Format("[g{0}", graphic.Number), String.Format("[g{0}", number));
                    graphic.Number = number++;
                }

                result.Script = StringMultiReplace.Replace(result.Script, dicoReplace);
            }

            return result;
        }


        /// <summary>
        /// Sets the moving-text element's width, move and delay so the scroll fits the page on
        /// time. The line must hold exactly one moving text: none throws NullReferenceException,
        /// and more than one makes SingleOrDefault throw. A Rate of 0 makes the divisions throw.
        /// </summary>
        public static void CalculateMovingTextTimings(MultiLine line, BelteDex.JamLogic.Model.MultiParameters parameters, DmsSignType signType, double pageOnTime, int signWidth)
        {
            MultiMovingText mmt = (MultiMovingText)line.Elements.SingleOrDefault(T => T.TagType == MultiTagTypes.MovingText);
            if (mmt == null) throw new NullReferenceException("movingText");

            // A pageOnTime of -1 selects parameters.PageOnTime; any other value is multiplied by
            // 10 and truncated.
            int onTime = (Math.Abs(pageOnTime - (-1)) < double.Epsilon) ? parameters.PageOnTime : (int)(pageOnTime * 10);
            int? triggers;

            // The pixel width of the whole line, measured before Width is changed.
            int nbPixelsInText = Matrix.GetLineWidth(parameters, line, signType, signWidth, out triggers, true, false, 0);

            mmt.Width = signWidth;

            // Linear: half the on time becomes the delay, and the rest is cut into steps of Rate.
            // With on time 30, Rate 2, 60 px of text and a 100 px sign: delay 15, steps 15 / 2 =
            // 7, move 40 / 7 = 5, actual steps 40 / 5 = 8, final delay 30 - 8 × 2 = 14.
            if (mmt.Type == MovingTextType.Linear)
            {
                mmt.Delay = (int)(onTime * 0.5f);
                int nbSteps = Math.Max(1, (onTime - mmt.Delay) / mmt.Rate);            // Remaining time for scrolling

                int actualTimeOn;
                if (nbPixelsInText <= signWidth)
                {
                    // There is space left, adjust move to "stop" at end of scrolling
                    mmt.Move = (signWidth - nbPixelsInText) / nbSteps;
                    actualTimeOn = ((signWidth - nbPixelsInText) / Math.Max(1, mmt.Move));
                }
                else
                {
                    // There is pixel left, adjust move to "stop" other extremity at end of scrolling
                    mmt.Move = (nbPixelsInText - signWidth) / nbSteps;
                    actualTimeOn = ((nbPixelsInText - signWidth) / Math.Max(1, mmt.Move));
                }

                mmt.Delay = Math.Max(0, onTime - actualTimeOn * mmt.Rate);
            }
            else
            {
                // Circular: no delay and onTime / Rate steps. Narrower text spreads the sign width
                // over the steps and adjusts Width: with 30 steps on a 100 px sign, modulo is 1,
                // move 100 / 30 = 3 and Width 90 % 100 = 90.
                mmt.Delay = 0;

                // "Loop" until it stop on the extremity 
                int nbSteps = Math.Max(1, onTime / mmt.Rate);

                if (nbPixelsInText <= signWidth)
                {
                    int modulo = (int)Math.Ceiling((double)nbSteps / signWidth);
                    mmt.Move = Math.Max(1, (signWidth * modulo) / nbSteps);
                    mmt.Width = (mmt.Move * nbSteps) % signWidth;
                }
                else
                {
                    // Wider text moves by its width divided by the steps, rounded up: 250 px over
                    // 30 steps gives 8 plus 1 for the remainder, so 9.
                    mmt.Move = (nbPixelsInText / nbSteps) + (((nbPixelsInText % nbSteps) != 0) ? 1 : 0);
                }
            }

            // Move is never below 1, including the linear case where the division can give 0.
            mmt.Move = Math.Max(1, mmt.Move);
        }

        #region [Generate chessboard]

        /// <summary>
        /// Builds a two-page message whose pages each show one full-sign graphic, numbered 111 and
        /// 112. The second is made from the same chessboard matrix after InvertMatrix. The script
        /// text comes from a MultiScriptEditor, with the page time set before the graphics are
        /// added.
        /// </summary>
        public static Message GenerateChessboardScript(VmsTemplate template, MultiParameters parameters)
        {
            var msg = new Message();

            var width = template.Width;
            var height = template.Height;

            var matrix = new Matrix(width, height, parameters);
            var g1 = new Graphic { Number = 111, Width = width, Height = height, TransparentColor = 0};
            var g2 = new Graphic { Number = 112, Width = width, Height = height, TransparentColor = 0 };

            matrix.DataMatrix = Matrix.GenerateChessboard(width, height, template.CardWidth, template.CardHeight, Color4Type.Amber);
            g1.Image = GraphicUtility.GetBitmapStreamFromColorArray(width, height, GraphicUtility.ArgbToRgb(matrix.DataMatrix));
            // The first bitmap is made before inverting, because the second reuses the same matrix
            // data.
            matrix.InvertMatrix(0xFFFF7E00);
            g2.Image = GraphicUtility.GetBitmapStreamFromColorArray(width, height, GraphicUtility.ArgbToRgb(matrix.DataMatrix));

            var editor = new MultiScriptEditor(parameters, template, new List<Module>());
            editor.SetTimeOn(0.5);
            editor.AddGraphic(g1);
            editor.AddPage();
            editor.AddGraphic(g2);

            msg.Graphics.Add(g1);
            msg.Graphics.Add(g2);

            msg.Script = editor.MultiString;

            return msg;
        }

        #endregion

        /// <summary>
        /// Lookup table for single-number color tags, used by ParseCb, ParseCf, ParsePb and
        /// ParseCr; numbers past its ten entries give 0. Every entry has the top byte 0xFF set.
        /// </summary>
        public static readonly uint[] ColorClassicTable =
        {
            0xFF000000,
            0xFFFF0000,
            0xFFFFFF00,
            0xFF00FF00,
            0xFF00FFFF,
            0xFF0000FF,
            0xFFFF00FF,
            0xFFFFFFFF,
            0xFFFFA500,
            0xFFFF7E00
        };

        /// <summary>
        /// Modules with the matching model and a version below this one get the plain-text
        /// reduction in AdaptScriptToSign.
        /// </summary>
        private static readonly Version QuickStepVersionPourCleanMultiScript = new Version(4, 1);
    }
}

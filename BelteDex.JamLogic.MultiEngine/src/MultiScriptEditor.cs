/*
 * Edits a sign message script held as a parsed MultiScript model of pages, lines and content
 * elements. A caret is kept as a page, line and character index. Each editing method changes the
 * model at the caret and usually then calls ComputePage. ComputePage turns the model into
 * MultiString, undoes the change when the adapted string is longer than the parameters allow, and
 * reloads the current page into Sequence, which supplies line lengths and caret geometry.
 * SetMultiAttributesFromScripts then reads the font, colours, timing and page tags at the caret
 * back into the Current* properties, and those same properties are the defaults stamped on newly
 * inserted content. Property setters raise PropertyChanged only on a real change, and public
 * methods return the editor so calls can be chained.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using BelteDex.JamLogic.Model;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Containers;
using BelteDex.JamLogic.Model.Templates;
using BelteDex.JamLogic.MultiEngine.Constants;
using BelteDex.JamLogic.MultiEngine.Properties;
using BelteDex.JamLogic.MultiEngine.Tags;
using BelteDex.Utilities;

namespace BelteDex.JamLogic.MultiEngine
{
    /// <summary>
    /// Character indices count caret steps within a line: each character of a characters or
    /// moving-text element is one step, and a non-text line tag usually counts as one step, though
    /// EraseChar and AddLine count only format, server-variable and travel-time tags. Callers are
    /// expected to keep the caret inside the model; most methods index
    /// MultiScript.Pages[PageIndex].Lines[LineIndex] directly.
    /// </summary>
    public class MultiScriptEditor : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Copies nothing and checks for a null handler list, so raising with no subscriber is a
        /// no-op; every setter in the class and ComputePage go through here.
        /// </summary>
        protected void SendPropertyChanged(String propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Lowest number AddGraphic gives a new graphic; the first number at or above it that no
        /// graphic tag in the script uses is taken.
        /// </summary>
        private const int FirstGraphicIndex = 0x6F;
        private MultiParameters _multiParameters;
        private VmsTemplate _vmsTemplate;
        private MultiScript _multiScript;
        private List<Module> _modules;
        private Sequence _sequence;
        /// <summary>
        /// Caret state: a page of MultiScript, a line within that page and a character step within
        /// that line. ComputePage clamps these after pages are removed, and GetCarretPos turns them
        /// into CarretPos.
        /// </summary>
        private int _pageIndex;
        private int _lineIndex;
        private int _charIndex;
        /// <summary>
        /// Filled from MultiScript.Pages.Count each time SetMultiAttributesFromScripts runs, not
        /// when pages are added or removed.
        /// </summary>
        private int _nbPages;
        private bool _isFirstPage;
        private bool _isLastPage;

        /// <summary>
        /// Geometry of the caret as computed by GetCarretPos; refreshed by ComputePage and
        /// SetCarretPos after Sequence holds the page being shown.
        /// </summary>
        private CarretPos _carretPos;
        /// <summary>
        /// True when Sequence reports any overflow after loading the current page.
        /// </summary>
        private bool _isTooBig;
        private bool _haveGraphic;


        /// <summary>
        /// The Current* fields mirror the attributes found at the caret and are copied onto content
        /// inserted by AddContent. For font, spacing, flash and timers, -1 marks the value as
        /// unset.
        /// </summary>
        private int _currentFont;
        private int _currentCharSpacing;
        /// <summary>
        /// Palette used to validate foreground and page background colours; chosen by
        /// InitColorPalette from the template's colour scheme.
        /// </summary>
        private ColorPalette _colorPalette;
        /// <summary>
        /// Palette used only to validate text background colours in SetBackground; for some schemes
        /// it is a subset of the classic palette.
        /// </summary>
        private ColorPalette _textBackgroundPalette;
        private uint _currentForeground;
        private uint _currentBackground;
        private uint _currentPageBackground;
        /// <summary>
        /// Flash and the page timers are held here in seconds, while the model stores them in
        /// tenths; conversions round between the two.
        /// </summary>
        private Double _currentFlash;
        private Int32 _currentLineSpacing;
        private JustificationLine _mCurrentAlignment;
        private JustificationPage _currentJustification;
        private Double _currentTimeOn;
        private Double _currentTimeOff;
        private Int32 _currentWordSpacing;
        /// <summary>
        /// Beacon mode of the current page as read from Sequence, or Off when the page has none.
        /// </summary>
        private BeaconMode _beacons;
        /// <summary>
        /// Full conspicuity flags of the current page; the two fields after it are masked views
        /// derived in the Conspicuity setter.
        /// </summary>
        private ConspicuityFlags _conspicuity;
        private ConspicuityFlags _anulusConspicuity;
        private ConspicuityFlags _diagonalsConspicuity;

        /// <summary>
        /// Moving-text element found on the caret's line, or null when the line has none.
        /// </summary>
        private MultiMovingText _currentMovingText;
        /// <summary>
        /// First alarm or radar trigger tag of the current page, or null.
        /// </summary>
        private MultiManufacturerString _currentPageCondition;

        /// <summary>
        /// Graphic images for all pages, handed to Sequence on every page load. It stays null until
        /// NewMessage or AddGraphic creates it, so Sequence receives null before then.
        /// </summary>
        private List<Graphic> _graphics;

        /// <summary>
        /// Like the other properties below, the private setter returns early on an equal value, so
        /// no event is raised for a repeated assignment.
        /// </summary>
        public MultiParameters MultiParameters
        {
            get { return _multiParameters; }
            private set
            {
                if (value == _multiParameters)
                {
                    return;
                }
                _multiParameters = value;
                SendPropertyChanged("MultiParameters");
            }
        }

        public VmsTemplate VmsTemplate
        {
            get { return _vmsTemplate; }
            private set
            {
                if (value == _vmsTemplate)
                {
                    return;
                }
                _vmsTemplate = value;
                SendPropertyChanged("VmsTemplate");
            }
        }

        public MultiScript MultiScript
        {
            get { return _multiScript; }
            private set
            {
                if (value == _multiScript)
                {
                    return;
                }
                _multiScript = value;
                SendPropertyChanged("MultiScript");
            }
        }

        public Sequence Sequence
        {
            get { return _sequence; }
            private set
            {
                if (value == _sequence)
                {
                    return;
                }
                _sequence = value;
                SendPropertyChanged("Sequence");
            }
        }

        public List<Module> Modules
        {
            get { return _modules; }
            private set
            {
                if (value == _modules)
                {
                    return;
                }
                _modules = value;
                SendPropertyChanged("Modules");
            }
        }

        /// <summary>
        /// Serialized form of the model, written by ComputePage or assigned from outside through
        /// MultiString.
        /// </summary>
        private String _multiString = string.Empty;
        /// <summary>
        /// When true, assigning MultiString reparses the text through LoadScript. ComputePage sets
        /// it to false while it writes text it has just produced from the model, so that text is
        /// not parsed back into the model and ComputePage is not re-entered.
        /// </summary>
        private Boolean _loadFromString = true;

        /// <summary>
        /// The setter is public: assigning new text from outside loads it into the model and moves
        /// the editor state to it.
        /// </summary>
        public String MultiString
        {
            get { return _multiString; }
            set
            {
                if (value == _multiString)
                {
                    return;
                }
                _multiString = value;
                SendPropertyChanged("MultiString");
                // AdaptedMultiString is derived from MultiString on every read, so its listeners
                // are told whenever the source text changes.
                SendPropertyChanged("AdaptedMultiString");

                if (!_loadFromString)
                {
                    return;
                }

                // Null or unparsable text makes LoadScript throw before ComputePage runs; the
                // exception is dropped here, so the text is still stored and announced while the
                // model, Sequence and caret are not refreshed from it.
                try
                {
                    LoadScript(_multiString);
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Computed on every read: MultiString is wrapped in a Message, adapted to the sign
        /// template, parameters and modules, and the result is mapped from server form. ComputePage
        /// compares its length with MaxMultistringLength, so it needs VmsTemplate, MultiScript and
        /// Modules to be set.
        /// </summary>
        public String AdaptedMultiString
        {
            get
            {
                var message = new Message { Script = MultiString };
                return VmsTemplate.MapServerScriptToScript(MultiScript.AdaptScriptToSign(message, VmsTemplate, MultiParameters, Modules.ToArray()).Script);
            }
        }

        public int PageIndex
        {
            get { return _pageIndex; }
            private set
            {
                if (value == _pageIndex)
                {
                    return;
                }
                _pageIndex = value;
                SendPropertyChanged("PageIndex");
            }
        }

        public int LineIndex
        {
            get { return _lineIndex; }
            private set
            {
                if (value == _lineIndex)
                {
                    return;
                }
                _lineIndex = value;
                SendPropertyChanged("LineIndex");
            }
        }

        public int CharIndex
        {
            get { return _charIndex; }
            private set
            {
                if (value == _charIndex)
                {
                    return;
                }
                _charIndex = value;
                SendPropertyChanged("CharIndex");
            }
        }

        public Boolean IsFirstPage
        {
            get { return _isFirstPage; }
            private set
            {
                if (value == _isFirstPage)
                {
                    return;
                }
                _isFirstPage = value;
                SendPropertyChanged("IsFirstPage");
            }
        }

        public Boolean IsLastPage
        {
            get { return _isLastPage; }
            private set
            {
                if (value == _isLastPage)
                {
                    return;
                }
                _isLastPage = value;
                SendPropertyChanged("IsLastPage");
            }
        }

        public CarretPos CarretPos
        {
            get { return _carretPos; }
            private set
            {
                if (value == _carretPos)
                {
                    return;
                }
                _carretPos = value;
                SendPropertyChanged("CarretPos");
            }
        }

        public Boolean IsTooBig
        {
            get { return _isTooBig; }
            private set
            {
                if (value == _isTooBig)
                {
                    return;
                }
                _isTooBig = value;
                SendPropertyChanged("IsTooBig");
            }
        }

        public int CurrentFont
        {
            get { return _currentFont; }
            private set
            {
                if (value == _currentFont)
                {
                    return;
                }
                _currentFont = value;

                SendPropertyChanged("CurrentFont");
            }
        }

        public int CurrentCharSpacing
        {
            get { return _currentCharSpacing; }
            private set
            {
                if (value == _currentCharSpacing)
                {
                    return;
                }
                _currentCharSpacing = value;
                SendPropertyChanged("CurrentCharSpacing");
            }
        }

        public ColorPalette ColorPalette
        {
            get { return _colorPalette; }
            private set
            {
                if (value == _colorPalette)
                {
                    return;
                }
                _colorPalette = value;
                SendPropertyChanged("ColorPalette");
            }
        }

        public ColorPalette TextBackgroundPalette
        {
            get { return _textBackgroundPalette; }
            private set
            {
                if (value == _textBackgroundPalette)
                {
                    return;
                }
                _textBackgroundPalette = value;
                SendPropertyChanged("TextBackgroundPalette");
            }
        }

        public uint CurrentForeground
        {
            get { return _currentForeground; }
            private set
            {
                if (value == _currentForeground)
                {
                    return;
                }
                _currentForeground = value;
                SendPropertyChanged("CurrentForeground");
            }
        }

        public uint CurrentBackground
        {
            get { return _currentBackground; }
            private set
            {
                if (value == _currentBackground)
                {
                    return;
                }
                _currentBackground = value;
                SendPropertyChanged("CurrentBackground");
            }
        }

        public uint CurrentPageBackground
        {
            get { return _currentPageBackground; }
            private set
            {
                if (value == _currentPageBackground)
                {
                    return;
                }
                _currentPageBackground = value;
                SendPropertyChanged("CurrentPageBackground");
            }
        }

        /// <summary>
        /// The double-valued setters treat a difference within double.Epsilon as no change.
        /// </summary>
        public double CurrentFlash
        {
            get
            {
                return _currentFlash;
            }
            private set
            {
                if (!(Math.Abs(value - _currentFlash) > double.Epsilon))
                {
                    return;
                }
                _currentFlash = value;
                SendPropertyChanged("CurrentFlash");
            }
        }

        public int CurrentLineSpacing
        {
            get
            {
                return _currentLineSpacing;
            }
            private set
            {
                if (value == _currentLineSpacing)
                {
                    return;
                }
                _currentLineSpacing = value;
                SendPropertyChanged("CurrentLineSpacing");
            }
        }

        public JustificationLine CurrentAlignment
        {
            get
            {
                return _mCurrentAlignment;
            }
            private set
            {
                if (value == _mCurrentAlignment)
                {
                    return;
                }
                _mCurrentAlignment = value;
                SendPropertyChanged("CurrentAlignment");
            }
        }

        public JustificationPage CurrentJustification
        {
            get
            {
                return _currentJustification;
            }
            private set
            {
                if (value == _currentJustification)
                {
                    return;
                }
                _currentJustification = value;
                SendPropertyChanged("CurrentJustification");
            }
        }

        public double CurrentTimeOn
        {
            get
            {
                return _currentTimeOn;
            }
            private set
            {
                if (Math.Abs(value - _currentTimeOn) < double.Epsilon)
                {
                    return;
                }
                _currentTimeOn = value;
                SendPropertyChanged("CurrentTimeOn");
            }
        }

        public double CurrentTimeOff
        {
            get
            {
                return _currentTimeOff;
            }
            private set
            {
                if (!(Math.Abs(value - _currentTimeOff) > double.Epsilon))
                {
                    return;
                }
                _currentTimeOff = value;
                SendPropertyChanged("CurrentTimeOff");
            }
        }

        public int CurrentWordSpacing
        {
            get
            {
                return _currentWordSpacing;
            }
            private set
            {
                if (value == _currentWordSpacing)
                {
                    return;
                }
                _currentWordSpacing = value;
                SendPropertyChanged("CurrentWordSpacing");
            }
        }

        public List<Graphic> Graphics
        {
            get { return _graphics; }
            private set
            {
                if (value == _graphics)
                {
                    return;
                }
                _graphics = value;
                SendPropertyChanged("Graphics");
            }
        }

        public BeaconMode Beacons
        {
            get
            {
                return _beacons;
            }
            private set
            {
                if (value == _beacons)
                {
                    return;
                }
                _beacons = value;
                SendPropertyChanged("Beacons");
            }
        }

        /// <summary>
        /// Both masked views are updated before this property's own event is raised. Example: flags
        /// 0x50 give AnulusConspicuity 0x50 &amp; 0x3F = 0x10 and DiagonalsConspicuity 0x50 &amp;
        /// 0xE7 = 0x40.
        /// </summary>
        public ConspicuityFlags Conspicuity
        {
            get
            {
                return _conspicuity;
            }
            private set
            {
                if (value == _conspicuity)
                {
                    return;
                }
                _conspicuity = value;
                AnulusConspicuity = _conspicuity & (ConspicuityFlags)ConspicuityMask.KeepCircle;
                DiagonalsConspicuity = _conspicuity & (ConspicuityFlags)ConspicuityMask.KeepDiagonals;
                SendPropertyChanged("Conspicuity");
            }
        }

        public ConspicuityFlags AnulusConspicuity
        {
            get
            {
                return _anulusConspicuity;
            }
            private set
            {
                if (value == _anulusConspicuity)
                {
                    return;
                }
                _anulusConspicuity = value;
                SendPropertyChanged("AnulusConspicuity");
            }
        }

        public ConspicuityFlags DiagonalsConspicuity
        {
            get { return _diagonalsConspicuity; }
            private set
            {
                if (value == _diagonalsConspicuity)
                {
                    return;
                }
                _diagonalsConspicuity = value;
                SendPropertyChanged("DiagonalsConspicuity");
            }
        }

        public MultiMovingText CurrentMovingText
        {
            get { return _currentMovingText; }
            private set
            {
                if (value == _currentMovingText)
                {
                    return;
                }
                _currentMovingText = value;
                SendPropertyChanged("CurrentMovingText");
            }
        }

        public MultiManufacturerString CurrentPageCondition
        {
            get { return _currentPageCondition; }
            private set
            {
                if (value == _currentPageCondition)
                {
                    return;
                }
                _currentPageCondition = value;
                SendPropertyChanged("CurrentPageCondition");
            }
        }

        /// <summary>
        /// Public setter, but SetMultiAttributesFromScripts overwrites it from the current page's
        /// graphic tags.
        /// </summary>
        public Boolean HaveGraphic
        {
            get { return _haveGraphic; }
            set
            {
                if (value == _haveGraphic)
                {
                    return;
                }
                _haveGraphic = value;
                SendPropertyChanged("HaveGraphic");
            }
        }

        /// <summary>
        /// Public setter, but SetMultiAttributesFromScripts overwrites it with the page count.
        /// </summary>
        public int NbPages
        {
            get { return _nbPages; }
            set
            {
                if (value == _nbPages)
                {
                    return;
                }
                _nbPages = value;
                SendPropertyChanged("NbPages");
            }
        }

        /// <summary>
        /// Backed by application Settings: every assignment is saved immediately and raises the
        /// event even when the value did not change.
        /// </summary>
        public Boolean AutoFontEnabled
        {
            get
            {
                return Settings.Default.AutoFontEnabled;
            }
            set
            {
                Settings.Default.AutoFontEnabled = value;
                Settings.Default.Save();
                SendPropertyChanged("AutoFontEnabled");
            }
        }

        /// <summary>
        /// Starts from default parameters and template, with no modules, and an empty script.
        /// </summary>
        public MultiScriptEditor()
            : this(MultiParameters.DefaultMultiParameters, VmsTemplate.DefaultVmsTemplate, new List<Module>())
        {
        }

        /// <summary>
        /// The given script object becomes the editor's model, so edits change that instance. Its
        /// parameters are used, the modules list is not checked for null, and the script's own text
        /// is reparsed through LoadScript to build Sequence, the caret and the Current* values.
        /// </summary>
        public MultiScriptEditor(MultiScript multiScript, VmsTemplate vmsTemplate, List<Module> modules)
        {
            if (multiScript == null)
            {
                throw new ArgumentNullException("multiScript");
            }
            if (vmsTemplate == null)
            {
                throw new ArgumentNullException("vmsTemplate");
            }

            // The order matters: the palettes and Sequence need parameters and template, and the
            // final LoadScript needs Sequence and the zeroed caret from InitScript.
            MultiParameters = multiScript.Parameters;
            VmsTemplate = vmsTemplate;
            Modules = modules;
            MultiScript = multiScript;
            Sequence = new Sequence(MultiParameters, VmsTemplate);
            InitColorPalette();

            InitScript();

            _ = LoadScript(multiScript.ToString());
        }

        /// <summary>
        /// Builds an empty script; if even the empty string fails to parse, an ArgumentException is
        /// thrown before Sequence exists.
        /// </summary>
        public MultiScriptEditor(MultiParameters multiParameters, VmsTemplate vmsTemplate, List<Module> modules)
        {
            if (multiParameters == null)
            {
                throw new ArgumentNullException("multiParameters");
            }
            if (vmsTemplate == null)
            {
                throw new ArgumentNullException("vmsTemplate");
            }
            if (modules == null)
            {
                throw new ArgumentNullException("modules");
            }

            MultiParameters = multiParameters;
            VmsTemplate = vmsTemplate;
            Modules = modules;
            MultiScript = new MultiScript(MultiParameters, VmsTemplate, null);
            if (MultiScript.ParseScript(string.Empty) != DmsMultiSyntaxError.NoError)
            {
                throw new ArgumentException("multiString");
            }
            Sequence = new Sequence(MultiParameters, VmsTemplate);
            InitColorPalette();

            InitScript();

            _ = LoadScript(MultiScript.ToString());
        }

        /// <summary>
        /// The given text must parse without error; otherwise ArgumentException is thrown before
        /// Sequence exists. The serialized model, not the raw text, is then loaded, so the caret
        /// and attributes come from the normalized form.
        /// </summary>
        public MultiScriptEditor(MultiParameters multiParameters, VmsTemplate vmsTemplate, List<Module> modules, String multiString)
        {
            if (multiParameters == null)
            {
                throw new ArgumentNullException("multiParameters");
            }
            if (vmsTemplate == null)
            {
                throw new ArgumentNullException("vmsTemplate");
            }
            if (modules == null)
            {
                throw new ArgumentNullException("modules");
            }
            if (multiString == null)
            {
                throw new ArgumentNullException("multiString");
            }

            MultiParameters = multiParameters;
            VmsTemplate = vmsTemplate;
            Modules = modules;
            MultiScript = new MultiScript(MultiParameters, VmsTemplate, null);
            if (MultiScript.ParseScript(multiString) != DmsMultiSyntaxError.NoError)
            {
                throw new ArgumentException("multiString");
            }
            Sequence = new Sequence(MultiParameters, VmsTemplate);
            InitColorPalette();

            InitScript();

            _ = LoadScript(MultiScript.ToString());
        }

        /// <summary>
        /// Places the caret at the first character of the first line of the first page.
        /// </summary>
        private void InitScript()
        {
            PageIndex = 0;
            LineIndex = 0;
            CharIndex = 0;
        }

        /// <summary>
        /// Picks the palette pair from the template's colour scheme; the chosen palettes decide
        /// which colours SetForeground, SetBackground and SetPageBackground accept.
        /// </summary>
        private void InitColorPalette()
        {
            switch (VmsTemplate.ColorScheme)
            {

                case DmsColorScheme.Classic:
                    ColorPalette = ColorPalette.ClassicColors;
                    TextBackgroundPalette = ColorPalette.ClassicColors;
                    break;

                case DmsColorScheme.Multicolor:
                    // Without a supported-colours list this scheme falls back to fixed palettes in
                    // the else branch.
                    if (MultiParameters.SupportedColors != null && MultiParameters.SupportedColors.Any())
                    {
                        var colors = new List<ColorPaletteItem>
                        {
                            new ColorPaletteItem(0xFF000000, "Black")
                        };
                        // Each 4 bytes are read with BitConverter in the machine's byte order; 8
                        // bytes give two colours, and with black first the palette has three
                        // entries. A trailing group of fewer than 4 bytes makes ToUInt32 throw.
                        for (var i = 0; i < MultiParameters.SupportedColors.Length; i += 4)
                        {
                            var color = BitConverter.ToUInt32(MultiParameters.SupportedColors, i);
                            colors.Add(new ColorPaletteItem(color, ""));
                        }
                        ColorPalette = new ColorPalette("Supported Colors", DmsColorScheme.NotInitialise, colors.ToArray());

                        var backgrounds = new List<ColorPaletteItem>();
                        // Only classic colours whose value also appears in the supported list
                        // become text backgrounds, so a supported colour outside the classic set
                        // can be a foreground but not a text background.
                        backgrounds.AddRange(ColorPalette.ClassicColors.Colors.Where(t => colors.Select(u => u.ColorValue).Contains(t.ColorValue)));
                        TextBackgroundPalette = new ColorPalette("Supported Colors", DmsColorScheme.NotInitialise, backgrounds.ToArray());
                    }
                    else
                    {
                        ColorPalette = ColorPalette.MutcdColors;
                        TextBackgroundPalette = ColorPalette.ClassicColors;
                    }
                    break;
                case DmsColorScheme.Beltedex4:
                    ColorPalette = ColorPalette.Beltedex4Colors;
                    TextBackgroundPalette = ColorPalette.Beltedex4Colors;
                    break;

                // Any other scheme gets a two-entry palette of the parameters' off and on colours,
                // with backgrounds again limited to classic colours matching those two values.
                default:
                    var colors2 = new List<ColorPaletteItem>
                    {
                        new ColorPaletteItem(MultiParameters.GetMonochromeColorOff(), ""),
                        new ColorPaletteItem(MultiParameters.GetMonochromeColorOn(), "")
                    };
                    ColorPalette = new ColorPalette("Monochrome", DmsColorScheme.NotInitialise, colors2.ToArray());

                    var backgrounds2 = new List<ColorPaletteItem>();
                    backgrounds2.AddRange(ColorPalette.ClassicColors.Colors.Where(t => colors2.Select(u => u.ColorValue).Contains(t.ColorValue)));
                    TextBackgroundPalette = new ColorPalette("Monochrome", DmsColorScheme.NotInitialise, backgrounds2.ToArray());
                    break;
            }

        }

        /// <summary>
        /// Runs after nearly every edit: it publishes the serialized text, enforces the length
        /// limit, clamps the caret, reloads the shown page into Sequence and recomputes the caret
        /// geometry. It does not refresh the Current* attributes; most callers follow it with
        /// SetMultiAttributesFromScripts.
        /// </summary>
        private void ComputePage()
        {
            // Load script in sequence
            IsFirstPage = PageIndex == 0;
            // The flags are derived from PageIndex as it stands on entry.
            IsLastPage = PageIndex == MultiScript.Pages.Count - 1;

            // Clearing the flag stops the MultiString setter from handing this freshly serialized
            // text back to LoadScript.
            _loadFromString = false;
            var multiString = MultiScript.ToString();
            MultiString = multiString;
            _loadFromString = true;

            if (_multiParameters.MaxMultistringLength < AdaptedMultiString.Length)
            {
                // An edit that makes the adapted string too long is undone by reparsing the last
                // string that fitted and restoring the text and caret saved with it. The rest of
                // this method then works on that restored state, so MultiString, Sequence and the
                // caret show the last valid message.
                MultiScript.ParseScript(_lastValidMultiScript);
                _loadFromString = false;
                MultiString = _lastValidMultiScript;
                _loadFromString = true;
                PageIndex = _lastValidPageIndex;
                LineIndex = _lastValidLineIndex;
                CharIndex = _lastValidCharIndex;
            }
            else
            {
                // A string within the limit becomes the rollback point, together with the caret
                // that produced it.
                _lastValidMultiScript = MultiString;
                _lastValidPageIndex = PageIndex;
                _lastValidLineIndex = LineIndex;
                _lastValidCharIndex = CharIndex;
            }

            // Removing a page or reparsing a shorter script can leave the caret past the end.
            // Example: with three pages and PageIndex 3, PageIndex steps back to 2, LineIndex
            // steps down until that page has such a line, and CharIndex goes to 0.
            if (PageIndex >= MultiScript.Pages.Count)
            {
                while (PageIndex >= MultiScript.Pages.Count)
                {
                    PageIndex--;
                }
                while (LineIndex >= MultiScript.Pages[PageIndex].Lines.Count)
                {
                    LineIndex--;
                }
                CharIndex = 0;
            }

            // Sequence receives the whole script, the graphics list and the page to show; later
            // caret queries ask it for index 0 together with a line.
            Sequence.LoadScriptStatic(MultiScript, Graphics, PageIndex);
            // Sequence is the same instance after the reload, so its setter would not fire;
            // listeners are told by hand that its content changed.
            SendPropertyChanged("Sequence");

            IsTooBig = Sequence.Overflow != MatrixDrawingOverflow.None;
            // Caret geometry is computed only after the reload, so it reflects the new layout.
            CarretPos = GetCarretPos(PageIndex, LineIndex, CharIndex);
        }

        /// <summary>
        /// Rollback point used by ComputePage when an edit makes the adapted string too long.
        /// </summary>
        private int _lastValidPageIndex;
        private int _lastValidLineIndex;
        private int _lastValidCharIndex;
        // Until a first state fits, a rollback returns to an empty message.
        private String _lastValidMultiScript = string.Empty;

        /// <summary>
        /// Reads the state at the caret back into the Current* properties; it relies on Sequence
        /// having been reloaded by ComputePage first.
        /// </summary>
        private void SetMultiAttributesFromScripts()
        {
            // Set attributes from current position
            MultiPage page = MultiScript.Pages[PageIndex];
            // Timers are stored in tenths: 30 becomes 3.0 seconds, and -1 stays -1 as the unset
            // marker.
            CurrentTimeOn = page.TimerOn == -1 ? -1 : page.TimerOn * 0.1;
            CurrentTimeOff = page.TimerOff == -1 ? -1 : page.TimerOff * 0.1;
            CurrentJustification = page.Justification;
            NbPages = MultiScript.Pages.Count;
            ConspicuityManufacturerString tmpConspicuity;
            // Conspicuity and beacons come from Sequence's per-page tables rather than from the
            // page's tags, with None or Off when the page has no entry.
            Conspicuity = Sequence.PageConspicuity.TryGetValue(PageIndex, out tmpConspicuity) ? tmpConspicuity.Conspicuity : ConspicuityFlags.None;
            BeaconManufacturerString tmpBeacon;
            Beacons = Sequence.PageBeacon.TryGetValue(PageIndex, out tmpBeacon) ? tmpBeacon.Mode : BeaconMode.Off;

            var movingTextPageFound = false;

            // Only the first alarm or radar tag is taken; AddRadarTrigger and AddAlarmTrigger each
            // remove both kinds before adding one.
            MultiManufacturerString pageCondition = page.SpecialElements.FirstOrDefault(T => T.TagType == MultiTagTypes.AlarmManufacturerString || T.TagType == MultiTagTypes.RadarManufacturerString) as MultiManufacturerString;

            CurrentPageCondition = pageCondition;
            CurrentPageBackground = page.ColorBackground;

            var wordSpacing = page.SpecialElements.OfType<WordSpacingManufacturerString>().FirstOrDefault();
            if (wordSpacing != null)
            {
                CurrentWordSpacing = wordSpacing.Spacing;
            }
            else
            {
                // -1 marks a page without a word-spacing tag.
                CurrentWordSpacing = -1;
            }

            HaveGraphic = page.SpecialElements.Exists(T => T.TagType == MultiTagTypes.Graphic);

            // Walks the caret's line to find the element that holds the caret: text counts its
            // length and any other tag counts one step.
            if (page.Lines.Count > 0)
            {
                MultiLine line = page.Lines[LineIndex];
                MultiContent element = null;
                var totalLength = 0;
                foreach (MultiContent lineElement in line.Elements)
                {
                    switch (lineElement.TagType)
                    {
                        case MultiTagTypes.Characters:
                            {
                                var characters = lineElement as MultiCharacters;
                                if (characters != null)
                                {
                                    totalLength += characters.Text.Length;
                                }
                            }
                            break;
                        case MultiTagTypes.MovingText: // moving text..
                            {
                                var movingText = lineElement as MultiMovingText;
                                if (movingText != null)
                                {
                                    totalLength += movingText.Text.Length;

                                    CurrentMovingText = movingText;
                                }
                                movingTextPageFound = true;
                            }
                            break;
                        default:
                            totalLength++;
                            break;
                    }
                    // The first element whose running total reaches CharIndex is chosen. Example:
                    // "AB", a format tag and "CD" with CharIndex 3 give totals 2 then 3, so the
                    // format tag is chosen; CharIndex 0 always picks the first element.
                    if (CharIndex <= totalLength)
                    {
                        element = lineElement;
                        break;
                    }
                }

                CurrentLineSpacing = line.LineSpacing;

                // An empty line, or a caret past every element, leaves no element here.
                if (element == null)
                {
                    // Only earlier pages are searched, each from its last line upward, and the
                    // last element of the first non-empty line found is used; setting l and p to 0
                    // ends both loops after that first hit.
                    for (var p = PageIndex - 1; p > -1; p--)
                    {
                        var tmpPage = MultiScript.Pages[p];
                        for (var l = tmpPage.Lines.Count - 1; l > -1; l--)
                        {
                            MultiLine tmpLine = tmpPage.Lines[l];
                            if (tmpLine.Elements.Count > 0)
                            {
                                element = tmpLine.Elements.Last();
                                l = 0;
                                p = 0;
                            }
                        }
                    }

                    // With no element anywhere before the caret, the attributes fall back to their
                    // unset values.
                    if (element == null)
                    {
                        CurrentFont = -1;
                        CurrentCharSpacing = -1;
                        CurrentForeground = 0;
                        CurrentBackground = 0;
                        CurrentFlash = 0;
                        CurrentAlignment = JustificationLine.NotInitialise;
                    }
                }

                if (element != null)
                {
                    CurrentFont = element.Font;
                    CurrentCharSpacing = element.Spacing;
                    CurrentForeground = element.Foreground;
                    CurrentBackground = element.Background;
                    // Flash is converted from tenths to seconds the same way as the timers.
                    CurrentFlash = element.FlashOn == -1 ? -1 : element.FlashOn * 0.1;
                    CurrentAlignment = element.Justification;
                }

                // An empty line keeps its font and justification in FontTmp and JustificationTmp;
                // when these are set they take precedence over the values of the element found.
                if (line.FontTmp != -1)
                {
                    CurrentFont = line.FontTmp;
                }

                if (line.JustificationTmp != JustificationLine.NotInitialise)
                {
                    CurrentAlignment = line.JustificationTmp;
                }
            }

            // Clears a moving text left over from a previously visited line.
            if (!movingTextPageFound)
            {
                CurrentMovingText = null;
            }
        }

        /// <summary>
        /// Replaces the model with an empty script, puts the caret at the start and discards all
        /// graphics.
        /// </summary>
        public virtual MultiScriptEditor NewMessage()
        {
            if (MultiScript.ParseScript(string.Empty) != DmsMultiSyntaxError.NoError)
            {
                throw new ArgumentException("multiString");
            }

            CharIndex = 0;
            LineIndex = 0;
            PageIndex = 0;
            Graphics = new List<Graphic>();
            ComputePage();
            SetMultiAttributesFromScripts();

            return this;
        }

        /// <summary>
        /// Throws on null or unparsable text, unlike the MultiString setter, which swallows these.
        /// The caret is not reset; ComputePage clamps it if the new script is shorter.
        /// </summary>
        public MultiScriptEditor LoadScript(String multiString)
        {
            if (multiString == null)
            {
                throw new ArgumentNullException("multiString");
            }

            if (MultiScript.ParseScript(multiString) != DmsMultiSyntaxError.NoError)
            {
                throw new ArgumentException("multiString");
            }

            var lines = MultiScript.Pages.SelectMany(page => page.Lines);
            foreach (var line in lines)
            {
                // CalculateMovingTextTimings is called once per moving-text element on the line,
                // each time for the whole line. CurrentTimeOn still holds its value from before
                // this load, because SetMultiAttributesFromScripts runs afterwards.
                for (var i = 0; i < line.Elements.Count(element => element.TagType == MultiTagTypes.MovingText); i++)
                {
                    MultiScript.CalculateMovingTextTimings(line, _multiParameters, _vmsTemplate.SignType, CurrentTimeOn, _vmsTemplate.Width);
                }
            }

            ComputePage();
            SetMultiAttributesFromScripts();

            return this;
        }

        /// <summary>
        /// Page and line are checked against the model, and the character index against Sequence;
        /// charIdx may equal the line length, which places the caret after the last character.
        /// </summary>
        private CarretPos GetCarretPos(int pageIdx, int lineIdx, int charIdx)
        {
            if (pageIdx < 0 || pageIdx >= MultiScript.Pages.Count)
            {
                throw new ArgumentOutOfRangeException("pageIdx");
            }
            if (lineIdx < 0 || lineIdx >= MultiScript.Pages[pageIdx].Lines.Count)
            {
                throw new ArgumentOutOfRangeException("lineIdx");
            }
            if (charIdx < 0 || charIdx > Sequence.GetNbChars(0, lineIdx))
            {
                throw new ArgumentOutOfRangeException("charIdx");
            }

            var result = Sequence.GetCarretPos(0, lineIdx, charIdx);

            // For these two sign types both coordinates are shifted by their own value divided by
            // the card height or width; for the next two only Y is shifted.
            if (VmsTemplate.SignType == DmsSignType.SkyStarPo2 || VmsTemplate.SignType == DmsSignType.Beltedex4SkyStarPo2)
            {
                result.Y += result.Y / VmsTemplate.CardHeight;
                result.X += result.X / VmsTemplate.CardWidth;
            }
            else if (VmsTemplate.SignType == DmsSignType.SkyStarPo4 || VmsTemplate.SignType == DmsSignType.Beltedex4SkyStarPo4)
            {
                result.Y += result.Y / VmsTemplate.CardHeight;
            }

            return result;
        }

        /// <summary>
        /// Moves the caret without refreshing the Current* attributes, so callers follow it with
        /// SetMultiAttributesFromScripts. The character bound is checked against the page Sequence
        /// currently holds, before any page switch below.
        /// </summary>
        public MultiScriptEditor SetCarretPos(int pageIdx, int lineIdx, int charIdx)
        {
            if (pageIdx < 0 || pageIdx >= MultiScript.Pages.Count)
            {
                throw new ArgumentOutOfRangeException("pageIdx");
            }
            if (lineIdx < 0 || lineIdx >= MultiScript.Pages[pageIdx].Lines.Count)
            {
                throw new ArgumentOutOfRangeException("lineIdx");
            }
            if (charIdx < 0 || charIdx > Sequence.GetNbChars(0, lineIdx))
            {
                throw new ArgumentOutOfRangeException("charIdx");
            }

            LineIndex = lineIdx;
            CharIndex = charIdx;

            // A page change reloads Sequence directly rather than through ComputePage, so
            // MultiString and the rollback point are left as they are.
            if (pageIdx != PageIndex)
            {
                PageIndex = pageIdx;

                IsFirstPage = PageIndex == 0;
                IsLastPage = PageIndex == MultiScript.Pages.Count - 1;
                Sequence.LoadScriptStatic(MultiScript, Graphics, PageIndex);
                SendPropertyChanged("Sequence");
                IsTooBig = Sequence.Overflow != MatrixDrawingOverflow.None;
            }

            CarretPos = GetCarretPos(PageIndex, LineIndex, CharIndex);

            return this;
        }

        /// <summary>
        /// Does nothing on the last page; otherwise the caret moves to the start of the next page
        /// and its attributes are read.
        /// </summary>
        public MultiScriptEditor NextPage()
        {
            if (PageIndex >= MultiScript.Pages.Count - 1)
            {
                return this;
            }

            PageIndex++;
            LineIndex = 0;
            CharIndex = 0;

            ComputePage();
            SetMultiAttributesFromScripts();

            return this;
        }

        /// <summary>
        /// Does nothing on the first page; otherwise the caret moves to the start of the previous
        /// page.
        /// </summary>
        public MultiScriptEditor PreviousPage()
        {
            if (PageIndex <= 0)
            {
                return this;
            }

            PageIndex--;
            LineIndex = 0;
            CharIndex = 0;
            ComputePage();
            SetMultiAttributesFromScripts();

            return this;
        }

        /// <summary>
        /// Inserts one element at the caret, merging text into a matching element where possible,
        /// then moves the caret one step forward and refreshes. Throws on null content.
        /// </summary>
        private void AddContent(MultiContent content)
        {
            if (content == null)
            {
                throw new ArgumentNullException("content");
            }

            MultiLine line = MultiScript.Pages[PageIndex].Lines[LineIndex];

            var totalLength = 0;
            var elementFound = false;

            // New content takes every current attribute, so typing continues with what
            // SetMultiAttributesFromScripts last read.
            content.Justification = CurrentAlignment;
            content.Font = CurrentFont;
            content.Spacing = CurrentCharSpacing;
            content.Background = CurrentBackground;
            content.Foreground = CurrentForeground;
            content.FlashOnFirst = true;
            // Flash is held in seconds and stored in tenths, rounded, so 0.5 becomes 5. -1 marks
            // flash as unset and is kept as -1. On and off get the same value.
            content.FlashOn = content.FlashOff = Math.Abs(CurrentFlash - -1.0) < double.Epsilon ? -1 : (int)Math.Round(CurrentFlash / 0.1);

            if (line.Elements.Count == 0)
            {
                elementFound = true;
                line.Elements.Add(content);
                // The element now carries font and justification, so the line-level fallbacks are
                // cleared.
                line.JustificationTmp = JustificationLine.NotInitialise;
                line.FontTmp = -1;
            }
            else
            {
                var elementAdded = false;
                for (var i = 0; i < line.Elements.Count; i++)
                {
                    switch (line.Elements[i].TagType)
                    {
                        case MultiTagTypes.Characters:
                            {
                                var elem = (MultiCharacters)line.Elements[i];
                                var addLength = elem.Text.Length;
                                var oldLength = totalLength;
                                totalLength += addLength;

                                // The element holding the caret is the first whose running total
                                // reaches CharIndex. Example: "AB" and "CD" with CharIndex 3: the
                                // totals are 2, then 4, so "CD" is used at offset 3 - 2 = 1.
                                if (CharIndex <= totalLength)
                                {
                                    elementFound = true;

                                    // Only font and spacing are compared, so merged text takes the
                                    // existing element's colours, flash and justification. In the
                                    // example above, inserting "X" gives "CXD".
                                    if (content.TagType == MultiTagTypes.Characters && elem.Font == CurrentFont && elem.Spacing == CurrentCharSpacing)
                                    {
                                        var newContent = content as MultiCharacters;
                                        if (newContent != null)
                                        {
                                            if (oldLength == 1 && CharIndex == 0)
                                            {
                                                elem.Text = elem.Text.Insert(CharIndex, newContent.Text);
                                            }
                                            else if (CharIndex - oldLength >= elem.Text.Length)
                                            {
                                                elem.Text += newContent.Text;
                                            }
                                            else
                                            {
                                                elem.Text = elem.Text.Insert(CharIndex - oldLength, newContent.Text);
                                            }
                                        }
                                    }
                                    else if (CharIndex == 0)
                                    {
                                        line.Elements.Insert(0, content);
                                    }
                                    else if (CharIndex == totalLength)
                                    {
                                        line.Elements.Insert(i + 1, content);
                                    }
                                    else
                                    {
                                        var newElement = new MultiCharacters
                                        {
                                            Justification = CurrentAlignment,
                                            Font = CurrentFont,
                                            Spacing = CurrentCharSpacing,
                                            Background = CurrentBackground,
                                            Foreground = CurrentForeground,
                                            FlashOnFirst = true,
                                            FlashOn = content.FlashOff = content.FlashOn = Math.Abs(CurrentFlash - -1.0) < double.Epsilon ? -1 : (int)Math.Round(CurrentFlash / 0.1)
                                        };

                                        var sep = elem.Text;
                                        elem.Text = sep.Substring(0, CharIndex - oldLength);
                                        newElement.Text = sep.Substring(CharIndex - oldLength);
                                        line.Elements.Insert(i + 1, content);
                                        line.Elements.Insert(i + 2, newElement);
                                    }

                                    elementAdded = true;
                                }
                                break;
                            }
                        // Moving text follows the same rules as plain characters, and its timings
                        // are recalculated whenever its text changes.
                        case MultiTagTypes.MovingText: // moving text..
                            {
                                var elem = (MultiMovingText)line.Elements[i];
                                var addLength = elem.Text.Length;
                                var oldLength = totalLength;
                                totalLength += addLength;

                                if (CharIndex <= totalLength)
                                {
                                    elementFound = true;

                                    if (content.TagType == MultiTagTypes.Characters && elem.Font == CurrentFont && elem.Spacing == CurrentCharSpacing)
                                    {
                                        var newContent = content as MultiCharacters;
                                        if (newContent != null)
                                        {
                                            if (oldLength == 1 && CharIndex == 0)
                                            {
                                                elem.Text = elem.Text.Insert(CharIndex, newContent.Text);
                                            }
                                            else if (CharIndex - oldLength >= elem.Text.Length)
                                            {
                                                elem.Text += newContent.Text;
                                            }
                                            else
                                            {
                                                elem.Text = elem.Text.Insert(CharIndex - oldLength, newContent.Text);
                                            }

                                            MultiScript.CalculateMovingTextTimings(line, _multiParameters, _vmsTemplate.SignType, _currentTimeOn, _vmsTemplate.Width);
                                        }
                                    }
                                    else if (CharIndex == 0)
                                    {
                                        line.Elements.Insert(0, content);
                                    }
                                    else if (CharIndex == totalLength)
                                    {
                                        line.Elements.Insert(i + 1, content);
                                    }
                                    else
                                    {
                                        // The tail half keeps the moving type, direction and rate
                                        // of the element that was split.
                                        var newElement = new MultiMovingText
                                        {
                                            Justification = CurrentAlignment,
                                            Font = CurrentFont,
                                            Spacing = CurrentCharSpacing,
                                            Background = CurrentBackground,
                                            Foreground = CurrentForeground,
                                            FlashOnFirst = true,
                                            FlashOn = content.FlashOff = content.FlashOn = Math.Abs(CurrentFlash - -1.0) < double.Epsilon ? -1 : (int)Math.Round(CurrentFlash / 0.1),
                                            Type = elem.Type,
                                            Direction = elem.Direction,
                                            Rate = elem.Rate
                                        };

                                        var sep = elem.Text;
                                        elem.Text = sep.Substring(0, CharIndex - oldLength);
                                        newElement.Text = sep.Substring(CharIndex - oldLength);
                                        line.Elements.Insert(i + 1, content);
                                        line.Elements.Insert(i + 2, newElement);

                                        MultiScript.CalculateMovingTextTimings(line, _multiParameters, _vmsTemplate.SignType, _currentTimeOn, _vmsTemplate.Width);
                                    }

                                    elementAdded = true;
                                }
                                break;
                            }
                        // Any other tag counts as one step; content is inserted only before the
                        // whole line or directly after this tag.
                        default:
                            totalLength++;
                            // Marking the element as found means the append after the loop is
                            // skipped once such a tag has been passed.
                            elementFound = true;
                            if (CharIndex == 0)
                            {
                                line.Elements.Insert(0, content);
                                elementAdded = true;
                            }
                            else if (CharIndex == totalLength)
                            {
                                line.Elements.Insert(i + 1, content);
                                elementAdded = true;
                            }
                            break;
                    }

                    // Stops after one insertion so the elements that shifted right are not
                    // considered again.
                    if (elementAdded)
                    {
                        break;
                    }
                }
            }

            // A caret past every counted element appends the content at the end of the line.
            if (!elementFound)
            {
                line.Elements.Add(content);
            }

            // The caret moves past the inserted item; a tag counts as one step, just like a
            // character.
            CharIndex++;
            ComputePage();
            SetMultiAttributesFromScripts();
        }

        /// <summary>
        /// Y values for formats 1 to 13, indexed by format - 1; for example format 11 gets 4.
        /// </summary>
        private static readonly Int32[] DefaultFormatWidths = { 5, 5, 3, 3, 3, 2, 3, 2, 2, 2, 4, 8, 8 };

        public MultiScriptEditor AddChar(Char newChar)
        {
            var page = MultiScript.Pages[PageIndex];
            MultiLine line = page.Lines[LineIndex];
            // The first character typed on an empty line stores the current line spacing on that
            // line.
            if (page.Lines.Count > 0 && line.Elements.Count == 0)
            {
                line.LineSpacing = CurrentLineSpacing;
            }

            // Each typed character becomes its own characters element, which AddContent usually
            // merges into a neighbouring one.
            var characters = new MultiCharacters { Text = newChar.ToString(CultureInfo.InvariantCulture) };
            AddContent(characters);

            return this;
        }

        /// <summary>
        /// Removes the step just before the caret and moves the caret back by one; throws when the
        /// caret is at the start of a line.
        /// </summary>
        public MultiScriptEditor EraseChar()
        {
            if (CharIndex == 0)
            {
                throw new NotSupportedException("Cannot erase an unexisting character.");
            }

            MultiLine line = MultiScript.Pages[PageIndex].Lines[LineIndex];
            var totalLength = 0;
            var charErased = false;

            for (var i = 0; i < line.Elements.Count; i++)
            {
                switch (line.Elements[i].TagType)
                {
                    case MultiTagTypes.Characters:
                        {
                            var elem = (MultiCharacters)line.Elements[i];
                            var addLength = elem.Text.Length;
                            var oldLength = totalLength;
                            totalLength += addLength;

                            // Example: "AB" and "CD" with CharIndex 3 reach "CD" at oldLength 2,
                            // so index 3 - 1 - 2 = 0 is removed, leaving "D". At CharIndex 2 the
                            // caret sits on the boundary and "B" is removed from the left element.
                            if (CharIndex <= totalLength)
                            {
                                if (elem.Text.Length > 1)
                                {
                                    elem.Text = elem.Text.Remove(CharIndex - 1 - oldLength, 1);
                                }
                                else
                                {
                                    // Removing the last element of a line stores its justification
                                    // and font in the line's fallbacks, so the empty line keeps
                                    // them.
                                    if (line.Elements.Count == 1)
                                    {
                                        line.JustificationTmp = elem.Justification;
                                        line.FontTmp = elem.Font;
                                    }
                                    line.Elements.RemoveAt(i);
                                }
                                charErased = true;
                            }

                            break;
                        }
                    case MultiTagTypes.MovingText:
                        {
                            var elem = (MultiMovingText)line.Elements[i];
                            var addLength = elem.Text.Length;
                            var oldLength = totalLength;
                            totalLength += addLength;

                            if (CharIndex <= totalLength)
                            {
                                if (elem.Text.Length > 1)
                                {
                                    elem.Text = elem.Text.Remove(CharIndex - 1 - oldLength, 1);

                                    MultiScript.CalculateMovingTextTimings(line, _multiParameters, _vmsTemplate.SignType, _currentTimeOn, _vmsTemplate.Width);
                                }
                                else
                                {
                                    if (line.Elements.Count == 1)
                                    {
                                        line.JustificationTmp = elem.Justification;
                                        line.FontTmp = elem.Font;
                                    }
                                    line.Elements.RemoveAt(i);
                                }
                                charErased = true;
                            }
                            break;

                        }
                    // These tags count as one step and are removed whole; any other tag type is
                    // neither counted nor removed here.
                    case MultiTagTypes.Format:
                    case MultiTagTypes.ServerVariableManufacturerString:
                    case MultiTagTypes.TravelTimeManufacturerString:
                        totalLength++;
                        if (CharIndex <= totalLength)
                        {
                            if (line.Elements.Count == 1)
                            {
                                line.JustificationTmp = line.Elements[i].Justification;
                                line.FontTmp = line.Elements[i].Font;
                            }
                            line.Elements.RemoveAt(i);
                            charErased = true;
                        }
                        break;
                }

                if (charErased)
                {
                    CharIndex--;
                    break;
                }
            }

            // Only ComputePage runs here; the Current* attributes are not read again.
            ComputePage();
            return this;
        }

        /// <summary>
        /// Splits the caret's line into two: the text before the caret stays, the rest moves to a
        /// new line inserted below, and the caret goes to the start of that new line.
        /// </summary>
        public MultiScriptEditor AddLine()
        {
            MultiPage page = MultiScript.Pages[PageIndex];
            MultiLine line = page.Lines[LineIndex];

            // The new line starts with the current spacing, alignment and font as fallbacks for
            // when it ends up empty.
            var newLine = new MultiLine
            {
                LineSpacing = CurrentLineSpacing,
                JustificationTmp = CurrentAlignment,
                FontTmp = CurrentFont
            };
            // Number of leading elements that stay on the current line; left at -1, every element
            // moves to the new line.
            var keep = -1;

            var totalLength = 0;

            for (var i = 0; i < line.Elements.Count; i++)
            {
                if (line.Elements[i] is MultiCharacters)
                {
                    MultiCharacters elem = (MultiCharacters)line.Elements[i];
                    var addLength = elem.Text.Length;
                    var oldLength = totalLength;
                    totalLength += addLength;

                    // A caret exactly at an element's end keeps that element and everything before
                    // it.
                    if (CharIndex == totalLength)
                    {
                        keep = i + 1;
                        break;
                    }

                    // A caret at or before this element's start ends the search without a split.
                    if (CharIndex - oldLength <= 0)
                    {
                        break;
                    }

                    if (CharIndex >= totalLength)
                    {
                        continue;
                    }

                    // Example: "Hello" with CharIndex 2 keeps "He" on this line and puts "llo" at
                    // the front of the new line.
                    var textKeep = elem.Text.Substring(0, CharIndex - oldLength);
                    var textNew = elem.Text.Substring(textKeep.Length);
                    // The tail keeps the split element's colours, flash and justification but
                    // takes the current font and spacing.
                    var newElement = new MultiCharacters
                    {
                        Justification = elem.Justification,
                        FlashOnFirst = elem.FlashOnFirst,
                        FlashOn = elem.FlashOn,
                        FlashOff = elem.FlashOff,
                        Foreground = elem.Foreground,
                        Background = elem.Background,
                        Font = CurrentFont,
                        Spacing = CurrentCharSpacing,
                        Text = textNew
                    };
                    elem.Text = textKeep;
                    newLine.Elements.Add(newElement);
                    keep = i + 1;
                    break;
                }
                if (line.Elements[i].TagType == MultiTagTypes.MovingText) // moving text..
                {
                    MultiMovingText elem = (MultiMovingText)line.Elements[i];
                    var addLength = elem.Text.Length;
                    var oldLength = totalLength;
                    totalLength += addLength;

                    if (CharIndex == totalLength)
                    {
                        keep = i + 1;
                        break;
                    }

                    if (CharIndex - oldLength <= 0)
                    {
                        break;
                    }

                    if (CharIndex >= totalLength)
                    {
                        continue;
                    }

                    var textKeep = elem.Text.Substring(0, CharIndex - oldLength);
                    var textNew = elem.Text.Substring(textKeep.Length);
                    var newElement = new MultiMovingText
                    {
                        Justification = elem.Justification,
                        FlashOnFirst = elem.FlashOnFirst,
                        FlashOn = elem.FlashOn,
                        FlashOff = elem.FlashOff,
                        Foreground = elem.Foreground,
                        Background = elem.Background,
                        Font = CurrentFont,
                        Spacing = CurrentCharSpacing,
                        Type = elem.Type,
                        Direction = elem.Direction,
                        Rate = elem.Rate,
                        Text = textNew
                    };
                    elem.Text = textKeep;
                    newLine.Elements.Add(newElement);

                    // Both halves had their text changed, so the timings of both lines are
                    // recalculated.
                    MultiScript.CalculateMovingTextTimings(line, _multiParameters, _vmsTemplate.SignType, _currentTimeOn, _vmsTemplate.Width);
                    MultiScript.CalculateMovingTextTimings(newLine, _multiParameters, _vmsTemplate.SignType, _currentTimeOn, _vmsTemplate.Width);

                    keep = i + 1;
                    break;
                }
                // These tags count as one step; a caret directly after one splits the line there.
                if ((line.Elements[i]) is MultiFormat || (line.Elements[i]) is TravelTimeManufacturerString || (line.Elements[i]) is ServerVariableManufacturerString)
                {
                    totalLength++;
                    if (CharIndex == totalLength)
                    {
                        keep = i + 1;
                        break;
                    }
                }
            }

            // The rebuilt current line keeps the original line's spacing and fallbacks.
            MultiLine keepLine = new MultiLine
            {
                LineSpacing = line.LineSpacing,
                JustificationTmp = line.JustificationTmp,
                FontTmp = line.FontTmp
            };

            var destLine = 0;
            // destLine always equals i; elements before keep go to the rebuilt line, and the rest
            // are appended to the new line after any split-off tail.
            for (var i = 0; i < line.Elements.Count; i++)
            {
                if (i < keep)
                {
                    keepLine.Elements.Add(line.Elements[destLine]);
                }
                else
                {
                    newLine.Elements.Add(line.Elements[destLine]);
                }

                destLine++;
            }

            // The new line is placed directly below the caret's line.
            if (LineIndex + 1 >= page.Lines.Count)
            {
                page.Lines.Add(newLine);
            }
            else
            {
                page.Lines.Insert(LineIndex + 1, newLine);
            }

            page.Lines[LineIndex] = keepLine;
            LineIndex++;
            CharIndex = 0;
            ComputePage();
            SetMultiAttributesFromScripts();

            return this;
        }

        /// <summary>
        /// Removes the caret's line. Its elements are appended to the line above, unless it is the
        /// first line, and then they are discarded. Throws when the page has only one line.
        /// </summary>
        public MultiScriptEditor EraseLine()
        {
            if (LineIndex == 0 && MultiScript.Pages[PageIndex].Lines.Count == 1)
            {
                throw new NotSupportedException("A script must have at least one line.");
            }

            MultiPage page = MultiScript.Pages[PageIndex];
            if (LineIndex > 0)
            {
                var line1 = page.Lines[LineIndex - 1];
                MultiLine line2 = page.Lines[LineIndex];
                for (var i = 0; i < line2.Elements.Count; i++)
                {
                    line1.Elements.Add(line2.Elements[i]);
                }
            }
            page.Lines.RemoveAt(LineIndex);
            if (LineIndex > 0)
            {
                // The length is read from Sequence before ComputePage reloads it, so it is the
                // line above's length before the merge, which places the caret at the join.
                // Example: "AB" above and "CD" here give "ABCD" with the caret at 2.
                CharIndex = Sequence.GetNbChars(0, LineIndex - 1);
                LineIndex--;
            }
            else
            {
                // Deleting the first line drops its content, and the caret goes to the start of
                // the line that moved up.
                CharIndex = 0;
            }

            ComputePage();
            SetMultiAttributesFromScripts();

            return this;
        }

        /// <summary>
        /// Inserts an empty page after the current one, using the current page justification,
        /// timers and page background, and moves the caret to it. Throws once the page count equals
        /// MaxPages.
        /// </summary>
        public MultiScriptEditor AddPage()
        {
            if (MultiScript.Pages.Count == MultiParameters.MaxPages)
            {
                throw new NotSupportedException(string.Format("Script cannot contain more than {0} pages.", MultiParameters.MaxPages));
            }

            // Rounding rather than truncating matters: 1.2 / 0.1 evaluates to 11.999…, which
            // rounds to 12 tenths, whereas a plain cast would give 11.
            var page = new MultiPage
            {
                Justification = CurrentJustification,
                TimerOn = Math.Abs(CurrentTimeOn - -1.0) < double.Epsilon ? -1 : (int)Math.Round(CurrentTimeOn / 0.1),
                TimerOff = Math.Abs(CurrentTimeOff - -1.0) < double.Epsilon ? -1 : (int)Math.Round(CurrentTimeOff / 0.1),
                ColorBackground = CurrentPageBackground
            };

            var line = new MultiLine();
            page.Lines.Add(line);

            // Auto-font and word-spacing tags of the current page are carried over to the new
            // page.
            if (MultiScript.Pages[PageIndex].SpecialElements.Any(t => t.TagType == MultiTagTypes.AutoFontManufacturerString))
            {
                page.SpecialElements.Add(new AutoFontManufacturerString());
            }

            var wordSpacing = MultiScript.Pages[PageIndex].SpecialElements.OfType<WordSpacingManufacturerString>().FirstOrDefault();
            if (wordSpacing != null)
            {
                page.SpecialElements.Add(new WordSpacingManufacturerString { Spacing = wordSpacing.Spacing });
            }

            // With one page, PageIndex is 0, so adding at the end is the same as inserting after
            // the current page.
            if (MultiScript.Pages.Count > 1)
            {
                MultiScript.Pages.Insert(PageIndex + 1, page);
            }
            else
            {
                MultiScript.Pages.Add(page);
            }

            PageIndex++;
            LineIndex = 0;
            CharIndex = 0;

            ComputePage();
            SetMultiAttributesFromScripts();

            return this;
        }

        /// <summary>
        /// Deletes the current page and moves the caret to the start of the previous page, or of
        /// the new first page. Throws if it is the only page.
        /// </summary>
        public MultiScriptEditor ErasePage()
        {
            if (MultiScript.Pages.Count == 1)
            {
                throw new NotSupportedException("Script must have at least one page.");
            }

            // Runs while the page still exists, because ClearGraphic works on the current page;
            // images used only by this page are dropped from Graphics.
            ClearGraphic();

            MultiScript.Pages.RemoveAt(PageIndex);
            if (PageIndex != 0)
            {
                PageIndex--;
            }

            LineIndex = 0;
            CharIndex = 0;

            ComputePage();
            SetMultiAttributesFromScripts();

            return this;
        }

        /// <summary>
        /// Inserts a format tag at the caret as a single step; format numbers outside 1 to 13 and
        /// 53 to 56 throw.
        /// </summary>
        public MultiScriptEditor AddFormat(int format)
        {
            var validFormat = (format >= 1 && format <= 13) || (format >= 53 && format <= 56);
            if (!validFormat)
            {
                throw new ArgumentException("format");
            }

            var element = new MultiFormat {
                X = format
            };

            // Formats 53 to 56 all get 2; the others take their value from DefaultFormatWidths.
            if (format >= 53 && format <= 56)
            {
                element.Y = 2;
            }
            else
            {
                element.Y = DefaultFormatWidths[format - 1];
            }
            AddContent(element);

            return this;
        }

        /// <summary>
        /// Adds a radar trigger to the current page, with both speeds from 0 to 255 and the minimum
        /// not above the maximum.
        /// </summary>
        public MultiScriptEditor AddRadarTrigger(int minimumSpeed, int maximumSpeed, RadarTriggerUnits units)
        {
            if (minimumSpeed < 0 || minimumSpeed > 255)
            {
                throw new ArgumentException("MinimumSpeed");
            }
            if (maximumSpeed < 0 || maximumSpeed > 255)
            {
                throw new ArgumentException("MaximumSpeed");
            }
            if (minimumSpeed > maximumSpeed)
            {
                throw new ArgumentException("MinimumSpeed bigger than MaximumSpeed.");
            }

            // A page holds at most one trigger of either kind, so both are removed first; refresh
            // is off so only the ComputePage at the end runs.
            RemoveTag(MultiTagTypes.RadarManufacturerString, 0, false);
            RemoveTag(MultiTagTypes.AlarmManufacturerString, 0, false);

            var radarFilter = new RadarTriggerManufacturerString
            {
                Units = units,
                V = minimumSpeed,
                W = maximumSpeed
            };
            // The caret moves to the start of the first line before the tag is added.
            SetCarretPos(PageIndex, 0, 0);
            MultiScript.Pages[PageIndex].SpecialElements.Add(radarFilter);

            ComputePage();
            SetMultiAttributesFromScripts();

            return this;
        }

        public MultiScriptEditor RemoveRadarTrigger()
        {
            RemoveTag(MultiTagTypes.RadarManufacturerString, 0);

            return this;
        }

        public MultiScriptEditor RemoveAlarmTrigger()
        {
            RemoveTag(MultiTagTypes.AlarmManufacturerString, 0);

            return this;
        }

        /// <summary>
        /// Removes the first element of the given type from the given line, and separately the
        /// first page-level tag of that type; with refresh on, each removal refreshes the page on
        /// its own.
        /// </summary>
        private void RemoveTag(MultiTagTypes tagType, int lineIndex, bool refresh = true)
        {
            MultiPage page = MultiScript.Pages[PageIndex];

            // Only the upper bound is checked; a negative index fails in the list access below.
            if (lineIndex >= page.Lines.Count)
            {
                throw new ArgumentOutOfRangeException("lineIndex");
            }

            MultiLine line = page.Lines[lineIndex];

            int pos;
            if ((pos = line.Elements.FindIndex(T => T.TagType == tagType)) > -1)
            {
                // Removing a line's only element keeps its justification and font as the line's
                // fallbacks.
                if (line.Elements.Count == 1)
                {
                    line.JustificationTmp = line.Elements[pos].Justification;
                    line.FontTmp = line.Elements[pos].Font;
                }

                line.Elements.RemoveAt(pos);

                if (refresh)
                {
                    ComputePage();
                    SetMultiAttributesFromScripts();
                }
            }

            if ((pos = page.SpecialElements.FindIndex(T => T.TagType == tagType)) > -1)
            {
                page.SpecialElements.RemoveAt(pos);

                if (refresh)
                {
                    ComputePage();
                    SetMultiAttributesFromScripts();
                }
            }
        }

        /// <summary>
        /// Replaces the current page's beacon tag; frequencies outside 60 to 120 throw, and the
        /// caret moves to the start of the first line.
        /// </summary>
        public MultiScriptEditor AddBeacons(BeaconMode mode, int frequency)
        {
            if (frequency < 60 || frequency > 120)
            {
                throw new ArgumentException("Frequency out of range");
            }

            RemoveTag(MultiTagTypes.BeaconManufacturerString, 0, false);

            var beacon = new BeaconManufacturerString
            {
                Mode = mode,
                Frequency = frequency
            };
            SetCarretPos(PageIndex, 0, 0);
            MultiScript.Pages[PageIndex].SpecialElements.Add(beacon);

            ComputePage();
            SetMultiAttributesFromScripts();

            return this;
        }

        public MultiScriptEditor RemoveBeacons()
        {
            RemoveTag(MultiTagTypes.BeaconManufacturerString, 0);

            return this;
        }

        /// <summary>
        /// Adds a page-level server-variable tag without moving the caret; a null or empty query
        /// throws.
        /// </summary>
        [Obsolete]
        public MultiScriptEditor AddServerVariable(String query)
        {
            if (String.IsNullOrEmpty(query))
            {
                throw new ArgumentException("Query");
            }

            var serverVariable = new ServerVariableManufacturerString
            {
                Query = query
            };
            MultiScript.Pages[PageIndex].SpecialElements.Add(serverVariable);

            ComputePage();
            SetMultiAttributesFromScripts();

            return this;
        }

        /// <summary>
        /// Inserts a travel-time tag at the caret as one step, storing only the route's Id; a null
        /// route throws ArgumentException.
        /// </summary>
        public MultiScriptEditor AddTravelTimeSource(Device route)
        {
            if (route == null)
            {
                throw new ArgumentException("Route");
            }

            var travelTime = new TravelTimeManufacturerString
            {
                Route = route.Id
            };
            AddContent(travelTime);

            return this;
        }

        /// <summary>
        /// KeepCircle (0x3F) clears bits 6 and 7, and KeepDiagonals (0xE7) clears bits 3 and 4;
        /// each Add method clears one group before setting its new bits.
        /// </summary>
        private enum ConspicuityMask
        {
            KeepCircle = 0x3F,
            KeepDiagonals = 0xE7
        }

        /// <summary>
        /// A page keeps a single conspicuity tag: the existing one is taken out and re-added at the
        /// end of the special elements, with the masked old flags combined with the new mode.
        /// Example: old 0x48 with mask 0xE7 and mode 0x10 gives 0x40 | 0x10 = 0x50.
        /// </summary>
        private void AddConspicuity(ConspicuityFlags mode, ConspicuityMask mask)
        {
            MultiPage page = MultiScript.Pages[PageIndex];

            ConspicuityManufacturerString conspicuity;
            var pos = page.SpecialElements.FindIndex(T => T.TagType == MultiTagTypes.ConspicuityManufacturerString);
            if (pos > -1)
            {
                conspicuity = page.SpecialElements[pos] as ConspicuityManufacturerString;
                page.SpecialElements.RemoveAt(pos);
            }
            else
            {
                conspicuity = new ConspicuityManufacturerString();
            }

            // Null here only when the matching special element is not a
            // ConspicuityManufacturerString; it is then dropped without being replaced.
            if (conspicuity != null)
            {
                conspicuity.Conspicuity = (ConspicuityFlags)(((int)conspicuity.Conspicuity & (int)mask) | (int)mode);
                SetCarretPos(PageIndex, 0, 0);
                MultiScript.Pages[PageIndex].SpecialElements.Add(conspicuity);
            }
            ComputePage();
            SetMultiAttributesFromScripts();
        }

        /// <summary>
        /// Clears the group outside the mask and drops the tag once no bit is left. Example: 0x50
        /// &amp; 0xE7 = 0x40 keeps the tag; a following 0x40 &amp; 0x3F = 0 removes it.
        /// </summary>
        private void RemoveConspicuity(ConspicuityMask mask)
        {
            MultiPage page = MultiScript.Pages[PageIndex];

            var pos = page.SpecialElements.FindIndex(T => T.TagType == MultiTagTypes.ConspicuityManufacturerString);
            if (pos <= -1)
            {
                return;
            }

            var conspicuity = page.SpecialElements[pos] as ConspicuityManufacturerString;
            if (conspicuity != null)
            {
                conspicuity.Conspicuity = (ConspicuityFlags)((int)conspicuity.Conspicuity & (int)mask);
                if (conspicuity.Conspicuity == 0)
                {
                    page.SpecialElements.RemoveAt(pos);
                }
            }
            ComputePage();
            SetMultiAttributesFromScripts();
        }

        /// <summary>
        /// Clears bits 3 and 4 of the page flags before adding the new mode.
        /// </summary>
        public MultiScriptEditor AddSpeedAnnulus(ConspicuityFlags mode)
        {
            AddConspicuity(mode, ConspicuityMask.KeepDiagonals);

            return this;
        }

        public MultiScriptEditor RemoveSpeedAnnulus()
        {
            RemoveConspicuity(ConspicuityMask.KeepDiagonals);

            return this;
        }

        /// <summary>
        /// Clears bits 6 and 7 of the page flags before adding the new mode.
        /// </summary>
        public MultiScriptEditor AddDiagonals(ConspicuityFlags mode)
        {
            AddConspicuity(mode, ConspicuityMask.KeepCircle);

            return this;
        }

        public MultiScriptEditor RemoveDiagonals()
        {
            RemoveConspicuity(ConspicuityMask.KeepCircle);

            return this;
        }

        /// <summary>
        /// Replaces any radar or alarm trigger on the current page with an alarm trigger and moves
        /// the caret to the start of the first line.
        /// </summary>
        public MultiScriptEditor AddAlarmTrigger(Alarms alarmValue)
        {
            RemoveTag(MultiTagTypes.RadarManufacturerString, 0, false);
            RemoveTag(MultiTagTypes.AlarmManufacturerString, 0, false);

            var alarmFilter = new AlarmTriggerManufacturerString
            {
                AlarmBits = alarmValue
            };
            SetCarretPos(PageIndex, 0, 0);
            MultiScript.Pages[PageIndex].SpecialElements.Add(alarmFilter);

            ComputePage();
            SetMultiAttributesFromScripts();

            return this;
        }

        /// <summary>
        /// Keeps at most one auto-font tag per page by removing the existing one first.
        /// </summary>
        public MultiScriptEditor AddAutoFont()
        {
            if (MultiScript == null)
            {
                return this;
            }

            RemoveTag(MultiTagTypes.AutoFontManufacturerString, 0, false);

            var autoFont = new AutoFontManufacturerString();
            MultiScript.Pages[PageIndex].SpecialElements.Add(autoFont);

            ComputePage();
            SetMultiAttributesFromScripts();

            return this;
        }

        public MultiScriptEditor RemoveAutoFont()
        {
            if (MultiScript == null)
            {
                return this;
            }

            RemoveTag(MultiTagTypes.AutoFontManufacturerString, 0);

            return this;
        }

        /// <summary>
        /// Replaces the page's word-spacing tag; a spacing of 0 or less only removes it.
        /// </summary>
        public MultiScriptEditor AddWordSpacing(int spacing)
        {
            RemoveTag(MultiTagTypes.WordSpacingManufacturerString, 0, false);

            if (spacing > 0)
            {
                var wordSpacing = new WordSpacingManufacturerString
                {
                    Spacing = spacing
                };
                MultiScript.Pages[PageIndex].SpecialElements.Add(wordSpacing);
            }

            ComputePage();
            SetMultiAttributesFromScripts();

            return this;
        }

        public MultiScriptEditor RemoveWordSpacing()
        {
            RemoveTag(MultiTagTypes.WordSpacingManufacturerString, 0);

            return this;
        }

        /// <summary>
        /// Turns the caret's line into a single moving-text element holding all of its text. Rates
        /// outside 1 to 255 throw, and incompatible lines are left unchanged.
        /// </summary>
        public MultiScriptEditor AddMovingText(MovingTextType type, MovingTextDirection direction, int rate)
        {
            if (rate < 1 || rate > 255)
            {
                throw new ArgumentException("Rate");
            }

            if (!IsCompatibleMovingTextLine())
            {
                return this;
            }

            // Text from both plain and moving elements is joined in order; for example, "AB"
            // followed by a moving "CD" gives "ABCD".
            var line = MultiScript.Pages[PageIndex].Lines[LineIndex];
            var text = string.Empty;
            foreach (var elem in line.Elements)
            {
                switch (elem.TagType)
                {
                    case MultiTagTypes.Characters:
                        text += ((MultiCharacters)elem).Text;
                        break;
                    case MultiTagTypes.MovingText:
                        text += ((MultiMovingText)elem).Text;
                        break;
                }
            }

            // The new element takes the current font, spacing, colours and flash; justification is
            // not set here.
            var movingText = new MultiMovingText
            {
                Type = type,
                Direction = direction,
                Rate = rate,
                Font = CurrentFont,
                Spacing = CurrentCharSpacing,
                Background = CurrentBackground,
                Foreground = CurrentForeground,
            };
            movingText.FlashOn = movingText.FlashOff = Math.Abs(CurrentFlash - -1.0) < double.Epsilon ? -1 : (int)Math.Round(CurrentFlash / 0.1);

            movingText.Text = text;

            line.Elements.Clear();
            line.Elements.Add(movingText);

            // Timings are computed for the rebuilt line before the page is reloaded.
            MultiScript.CalculateMovingTextTimings(line, _multiParameters, _vmsTemplate.SignType, _currentTimeOn, _vmsTemplate.Width);
            CurrentCharSpacing = 0;
            ComputePage();
            SetMultiAttributesFromScripts();

            return this;
        }

        /// <summary>
        /// Each moving-text element is replaced by a plain characters element with the same text,
        /// added at the end of the line without any other attribute set, and the caret returns to
        /// the line start.
        /// </summary>
        public MultiScriptEditor RemoveMovingText()
        {
            var line = MultiScript.Pages[PageIndex].Lines[LineIndex];
            if (line.Elements.Count <= 0)
            {
                return this;
            }
            for (var i = 0; i < line.Elements.Count; i++)
            {
                if (line.Elements[i].TagType != MultiTagTypes.MovingText)
                {
                    continue;
                }
                var characters = new MultiCharacters { Text = ((MultiMovingText)line.Elements[i]).Text };
                line.Elements.RemoveAt(i);
                line.Elements.Add(characters);
                CharIndex = 0;
                ComputePage();
                SetMultiAttributesFromScripts();
            }

            return this;
        }

        /// <summary>
        /// A line qualifies when it has at least one element, holds only plain or moving text, and
        /// its plain text has no character above 127.
        /// </summary>
        public bool IsCompatibleMovingTextLine()
        {
            if (PageIndex >= MultiScript.Pages.Count)
            {
                return false;
            }
            var page = MultiScript.Pages[PageIndex];
            if (LineIndex >= page.Lines.Count)
            {
                return false;
            }
            MultiLine line = page.Lines[LineIndex];
            var compatible = line.Elements.Count > 0;

            if (line.Elements.Any(t => ((t.TagType != MultiTagTypes.Characters) && (t.TagType != MultiTagTypes.MovingText))))
            {
                compatible = false;
            }

            // Only plain characters elements are checked for characters above 127; existing moving
            // text is not.
            if (line.Elements.OfType<MultiCharacters>().Any(characters => characters.Text.Any(c => c > 127)))
            {
                compatible = false;
            }

            return compatible;
        }

        /// <summary>
        /// Adds a copy of an image to the current page; the image must be 1 to the sign's width
        /// wide and 1 to its height high and must have image data.
        /// </summary>
        public MultiScriptEditor AddGraphic(Graphic graphic)
        {
            if (graphic == null)
            {
                throw new ArgumentNullException("graphic");
            }
            if (graphic.Width < 1 || graphic.Width > VmsTemplate.Width)
            {
                throw new ArgumentException("graphic");
            }
            if (graphic.Height < 1 || graphic.Height > VmsTemplate.Height)
            {
                throw new ArgumentException("graphic");
            }
            if (graphic.Image == null)
            {
                throw new ArgumentNullException("graphic");
            }

            MultiPage page = MultiScript.Pages[PageIndex];
            if (Graphics == null)
            {
                Graphics = new List<Graphic>();
            }

            // Example: if graphic tags already use 0x6F and 0x70, the new graphic gets 0x71.
            var index = FirstGraphicIndex;
            var usedNumbers = MultiScript.Pages.SelectMany(p => p.SpecialElements).Select((MultiTag e) => e as MultiGraphic)
                .Where(t => t != null).Select(t => t.Number).ToList();
            while (usedNumbers.Contains(index))
            {
                index++;
            }
            // The editor keeps its own copy of the graphic, renumbered and with EnterpriseId reset
            // to 0.
            var gr = Utilities.SerializableClone.Clone(graphic);
            gr.Number = index;
            gr.EnterpriseId = 0;
            Graphics.Add(gr);
            // The tag places the graphic at the top-left corner of the page.
            var graphicTag = new MultiGraphic
            {
                Number = index,
                X = 0,
                Y = 0
            };
            page.SpecialElements.Add(graphicTag);
            ComputePage();
            SetMultiAttributesFromScripts();

            return this;
        }

        /// <summary>
        /// Removes every graphic tag from the current page, but drops an image from Graphics only
        /// when no other page's tag uses its number.
        /// </summary>
        public MultiScriptEditor ClearGraphic()
        {
            var page = MultiScript.Pages[PageIndex];
            var graphicsPresentInCurrentPage = page.SpecialElements.OfType<MultiGraphic>().ToList();
            var graphicsPresentInOtherPages =
                MultiScript.Pages.Where(p => p != page).SelectMany(p => p.SpecialElements).OfType<MultiGraphic>().ToList();

            // Example: with 0x6F and 0x70 on this page and 0x70 also used on another page, only
            // the 0x6F image is removed from Graphics.
            var graphicsPresentOnlyInCurrentPage = graphicsPresentInCurrentPage.Where(g => graphicsPresentInOtherPages.Find(T => T.Number == g.Number) == null).ToList();
            if (Graphics != null)
            {
                var gList = Graphics.Join(graphicsPresentOnlyInCurrentPage, g => g.Number,
                    gp => gp.Number, (g, gp) => g).ToList();
                foreach (var gr in gList)
                {
                    Graphics.Remove(gr);
                }
            }
            page.SpecialElements.RemoveAll(T => T.TagType == MultiTagTypes.Graphic);

            ComputePage();
            SetMultiAttributesFromScripts();

            return this;
        }

        /// <summary>
        /// At the start of any line but the first, merges the line into the one above; otherwise
        /// erases the character before the caret. At the very start of the first line nothing
        /// happens.
        /// </summary>
        public MultiScriptEditor Backspace()
        {
            if (LineIndex != 0 && CharIndex == 0 && LineIndex >= 1)
            {
                EraseLine();
            }
            else if (CharIndex > 0)
            {
                EraseChar();
            }

            return this;
        }

        /// <summary>
        /// Moves the caret to the start of its line and reads the attributes there.
        /// </summary>
        public MultiScriptEditor Home()
        {
            SetCarretPos(PageIndex, LineIndex, 0);
            SetMultiAttributesFromScripts();

            return this;
        }

        /// <summary>
        /// Moves the caret after the last step of its line, using the length reported by Sequence.
        /// </summary>
        public MultiScriptEditor End()
        {
            SetCarretPos(PageIndex, LineIndex, Sequence.GetNbChars(0, LineIndex));
            SetMultiAttributesFromScripts();

            return this;
        }

        /// <summary>
        /// Keeps the character index when the line above is long enough, otherwise clamps it to
        /// that line's length; for example, a caret at 7 moving onto a 4-step line lands at 4.
        /// </summary>
        public MultiScriptEditor PreviousLine()
        {
            if (LineIndex <= 0)
            {
                return this;
            }

            LineIndex--;

            var nbChars = Sequence.GetVmsMatrix(0).GetNbChars(LineIndex);
            if (CharIndex > nbChars)
            {
                CharIndex = nbChars;
            }
            SetCarretPos(PageIndex, LineIndex, CharIndex);
            SetMultiAttributesFromScripts();

            return this;
        }

        /// <summary>
        /// The line count comes from Sequence; the character index is clamped as in PreviousLine.
        /// </summary>
        public MultiScriptEditor NextLine()
        {
            if (LineIndex >= Sequence.GetNbLines(0) - 1)
            {
                return this;
            }

            LineIndex++;

            var nbChars = Sequence.GetVmsMatrix(0).GetNbChars(LineIndex);
            if (CharIndex > nbChars)
            {
                CharIndex = nbChars;
            }
            SetCarretPos(PageIndex, LineIndex, CharIndex);
            SetMultiAttributesFromScripts();

            return this;
        }

        /// <summary>
        /// At a line start the caret wraps to the end of the line above; at the very start it stays
        /// put.
        /// </summary>
        public MultiScriptEditor PreviousChar()
        {
            var charToGo = false;

            if (CharIndex > 0)
            {
                CharIndex--;
                charToGo = true;
            }
            else if (LineIndex > 0)
            {
                LineIndex--;
                CharIndex = Sequence.GetVmsMatrix(0).GetNbChars(LineIndex);
                charToGo = true;
            }

            if (!charToGo)
            {
                return this;
            }
            SetCarretPos(PageIndex, LineIndex, CharIndex);
            SetMultiAttributesFromScripts();

            return this;
        }

        /// <summary>
        /// At a line end the caret wraps to the start of the line below; at the very end it stays
        /// put.
        /// </summary>
        public MultiScriptEditor NextChar()
        {
            var charToGo = false;

            if (CharIndex < Sequence.GetVmsMatrix(0).GetNbChars(LineIndex))
            {
                CharIndex++;
                charToGo = true;
            }
            else if (LineIndex < Sequence.GetNbLines(0) - 1)
            {
                CharIndex = 0;
                LineIndex++;
                charToGo = true;
            }

            if (!charToGo)
            {
                return this;
            }
            SetCarretPos(PageIndex, LineIndex, CharIndex);
            SetMultiAttributesFromScripts();

            return this;
        }

        /// <summary>
        /// At the end of a line that is not the last, joins the next line onto it; inside a line,
        /// erases the step to the right. At the end of the last line it does nothing.
        /// </summary>
        public MultiScriptEditor Delete()
        {
            var nbChars = Sequence.GetVmsMatrix(0).GetNbChars(LineIndex);
            var nbLines = Sequence.GetNbLines(0);

            // The current line's elements are put in front of the next line's, and the current
            // line is removed, so the merged line takes its index. The caret's character index is
            // at the join, and the merged line keeps the next line's spacing and fallbacks.
            if (CharIndex == nbChars && nbLines > 1 && LineIndex != nbLines - 1)
            {
                MultiPage page = MultiScript.Pages[PageIndex];
                MultiLine line = page.Lines[LineIndex];
                page.Lines[LineIndex + 1].Elements.InsertRange(0, line.Elements);
                page.Lines.Remove(line);
                ComputePage();
            }
            else if (CharIndex < nbChars)
            {
                // Moving one step right and erasing backwards removes the step that was to the
                // right of the caret.
                CharIndex++;
                EraseChar();
            }

            return this;
        }

        /// <summary>
        /// Places the caret at the boundary nearest a click in sign coordinates; the coordinates
        /// must lie within the sign's width and height, and a click outside every line leaves the
        /// caret unchanged.
        /// </summary>
        public MultiScriptEditor MouseDown(double x, double y)
        {
            if (x < 0 || x > VmsTemplate.Width - 1)
            {
                throw new ArgumentException("X");
            }
            if (y < 0 || y > VmsTemplate.Height - 1)
            {
                throw new ArgumentException("Y");
            }

            var found = false;

            var nbLines = Sequence.GetNbLines(0);
            for (var l = 0; l < nbLines; l++)
            {
                var beginCarretPos = GetCarretPos(PageIndex, l, 0);
                // A line is hit only when y lies strictly between its top and its top plus height.
                if (!(y > beginCarretPos.Y) || !(y < beginCarretPos.Y + beginCarretPos.Height))
                {
                    continue;
                }

                var nbChars = Sequence.GetVmsMatrix(0).GetNbChars(l);
                var c = 0;
                if (nbChars != 0)
                {
                    for (c = 0; c < nbChars; c++)
                    {
                        // A click left of the first caret position places the caret at the start
                        // of the line.
                        if (c == 0 && x <= beginCarretPos.X)
                        {
                            LineIndex = l;
                            CharIndex = c;
                            found = true;
                            break;
                        }

                        if (c == nbChars)
                        {
                            beginCarretPos = GetCarretPos(PageIndex, l, c);
                            if (!(x >= beginCarretPos.X))
                            {
                                continue;
                            }
                            LineIndex = l;
                            CharIndex = c;
                            found = true;
                            break;
                        }
                        // Between two caret positions the nearer one wins, with ties going left.
                        // Example: positions at 10 and 16 with x = 14 give 4 > 2, so the caret
                        // goes after character c.
                        beginCarretPos = GetCarretPos(PageIndex, l, c);
                        var endCarretPos = GetCarretPos(PageIndex, l, c + 1);
                        if (!(x >= beginCarretPos.X) || !(x <= endCarretPos.X))
                        {
                            continue;
                        }
                        LineIndex = l;
                        if (x - beginCarretPos.X > endCarretPos.X - x)
                        {
                            CharIndex = c + 1;
                        }
                        else
                        {
                            CharIndex = c;
                        }
                        found = true;
                        break;
                    }
                }
                else
                {
                    // On an empty line any hit places the caret at step 0.
                    LineIndex = l;
                    CharIndex = c;
                    found = true;
                    break;
                }

                // After the loop has run through, c equals nbChars, so a click at or past the end
                // position places the caret at the end of the line.
                beginCarretPos = GetCarretPos(PageIndex, l, nbChars);
                if (!(x >= beginCarretPos.X))
                {
                    continue;
                }
                LineIndex = l;
                CharIndex = c;
                found = true;
                break;
            }

            if (!found)
            {
                return this;
            }

            SetCarretPos(PageIndex, LineIndex, CharIndex);
            SetMultiAttributesFromScripts();

            return this;
        }

        /// <summary>
        /// Applies the alignment to every element of the caret's line; an empty line stores it as
        /// its fallback instead. Attributes are not read back afterwards.
        /// </summary>
        public MultiScriptEditor SetAlignment(JustificationLine alignment)
        {
            if (MultiScript.Pages[PageIndex].Lines[LineIndex].Elements.Count > 0)
            {
                MultiScript.Pages[PageIndex].Lines[LineIndex].JustificationTmp = JustificationLine.NotInitialise;
                foreach (var elem in MultiScript.Pages[PageIndex].Lines[LineIndex].Elements)
                {
                    elem.Justification = alignment;
                }
            }
            else
            {
                MultiScript.Pages[PageIndex].Lines[LineIndex].JustificationTmp = alignment;
            }

            CurrentAlignment = alignment;
            ComputePage();

            return this;
        }

        /// <summary>
        /// Sets the page justification for the whole current page.
        /// </summary>
        public MultiScriptEditor SetJustification(JustificationPage justification)
        {
            MultiScript.Pages[PageIndex].Justification = justification;
            CurrentJustification = justification;
            ComputePage();

            return this;
        }

        /// <summary>
        /// Applies spacing from -1 to 99 to every element of the caret's line; -1 is the unset
        /// value.
        /// </summary>
        public MultiScriptEditor SetCharSpacing(int charSpacing)
        {
            if (charSpacing < -1 || charSpacing > 99)
            {
                throw new ArgumentException("CharSpacing");
            }

            foreach (var elem in MultiScript.Pages[PageIndex].Lines[LineIndex].Elements)
            {
                elem.Spacing = charSpacing;
            }
            CurrentCharSpacing = charSpacing;
            ComputePage();

            return this;
        }

        /// <summary>
        /// Sets the spacing of the caret's line only, from -1 to 99.
        /// </summary>
        public MultiScriptEditor SetLineSpacing(int lineSpacing)
        {
            if (lineSpacing < -1 || lineSpacing > 99)
            {
                throw new ArgumentException("LineSpacing");
            }

            MultiScript.Pages[PageIndex].Lines[LineIndex].LineSpacing = lineSpacing;
            CurrentLineSpacing = lineSpacing;
            ComputePage();

            return this;
        }

        /// <summary>
        /// Accepts -1 (not set) or 0 to 25.5 seconds. The value is stored in tenths, rounded, on
        /// every element of the current line, with on and off equal.
        /// </summary>
        public MultiScriptEditor SetFlashTime(double flash)
        {
            if ((flash < 0.0 && Math.Abs(flash - (-1.0)) > double.Epsilon) || flash > 25.5)
            {
                throw new ArgumentException("Flash");
            }

            var value = Math.Abs(flash - (-1.0)) < double.Epsilon ? -1 : (int)Math.Round(flash / 0.1);
            foreach (var elem in MultiScript.Pages[PageIndex].Lines[LineIndex].Elements)
            {
                elem.FlashOff = elem.FlashOn = value;
            }
            CurrentFlash = flash;
            ComputePage();

            return this;
        }

        /// <summary>
        /// Accepts -1 or 0.1 to 25.5 seconds, so 0 is rejected, unlike SetTimeOff. Moving-text
        /// timings on the page are recomputed with the new value.
        /// </summary>
        public MultiScriptEditor SetTimeOn(double time)
        {
            if (Math.Abs(time - -1.0) > double.Epsilon && time < 0.1 || time > 25.5)
            {
                throw new ArgumentException("Time");
            }

            MultiScript.Pages[PageIndex].TimerOn = Math.Abs(time - -1.0) < double.Epsilon ? -1 : (int)Math.Round(time / 0.1);
            CurrentTimeOn = time;
            // The result selector returns the line once for each moving-text element it holds, so
            // a line with two such elements is recalculated twice.
            var lines = MultiScript.Pages[PageIndex].Lines.SelectMany(
                line =>
                        line.Elements.Where(element => element.TagType == MultiTagTypes.MovingText),
            (line, element) => line);
            foreach (var line in lines)
            {
                MultiScript.CalculateMovingTextTimings(line, _multiParameters, _vmsTemplate.SignType, CurrentTimeOn, _vmsTemplate.Width);
            }

            ComputePage();

            return this;
        }

        /// <summary>
        /// Accepts -1 or 0 to 25.5 seconds and stores the value in tenths on the current page.
        /// </summary>
        public MultiScriptEditor SetTimeOff(double time)
        {
            if ((time < 0.0 && Math.Abs(time - -1.0) > double.Epsilon) || time > 25.5)
            {
                throw new ArgumentException("Time");
            }

            MultiScript.Pages[PageIndex].TimerOff = Math.Abs(time - -1.0) < double.Epsilon ? -1 : (int)Math.Round(time / 0.1);
            CurrentTimeOff = time;
            ComputePage();

            return this;
        }

        /// <summary>
        /// Accepts -1 or a font number listed by the template's server fonts, applied to every
        /// element of the line or kept as the empty line's fallback.
        /// </summary>
        public MultiScriptEditor SetFont(int font)
        {
            if (((font < 1) && (font != -1)) || ((font != -1) && (!VmsTemplate.GetServerFonts().Contains(font))))
            {
                throw new ArgumentException("Font");
            }

            if (MultiScript.Pages[PageIndex].Lines[LineIndex].Elements.Count > 0)
            {
                MultiScript.Pages[PageIndex].Lines[LineIndex].FontTmp = -1;
                foreach (var elem in MultiScript.Pages[PageIndex].Lines[LineIndex].Elements)
                {
                    elem.Font = font;
                }
            }
            else
            {
                MultiScript.Pages[PageIndex].Lines[LineIndex].FontTmp = font;
            }
            CurrentFont = font;

            ComputePage();

            return this;
        }

        /// <summary>
        /// Removing and re-adding each refresh the page, and the second refresh reads
        /// CurrentWordSpacing back from the tag, giving -1 when the spacing is not positive.
        /// </summary>
        public MultiScriptEditor SetWordSpacing(int spacing)
        {
            RemoveWordSpacing();
            CurrentWordSpacing = spacing;
            AddWordSpacing(spacing);
            ComputePage();

            return this;
        }

        /// <summary>
        /// The colour must be in ColorPalette; it is applied to every element of the caret's line.
        /// </summary>
        public MultiScriptEditor SetForeground(uint foregroundColor)
        {
            if (!ColorPalette.IsValidColor(foregroundColor))
            {
                throw new ArgumentException("ForegroundColor");
            }

            foreach (var elem in MultiScript.Pages[PageIndex].Lines[LineIndex].Elements)
            {
                elem.Foreground = foregroundColor;
            }
            CurrentForeground = foregroundColor;
            ComputePage();


            return this;
        }

        /// <summary>
        /// The colour is checked against TextBackgroundPalette, which can be narrower than the
        /// foreground palette.
        /// </summary>
        public MultiScriptEditor SetBackground(uint backgroundColor)
        {
            if (!TextBackgroundPalette.IsValidColor(backgroundColor))
            {
                throw new ArgumentException("BackgroundColor");
            }

            foreach (var elem in MultiScript.Pages[PageIndex].Lines[LineIndex].Elements)
            {
                elem.Background = backgroundColor;
            }
            CurrentBackground = backgroundColor;
            ComputePage();

            return this;
        }

        /// <summary>
        /// The page background is checked against the foreground palette, not the text background
        /// one.
        /// </summary>
        public MultiScriptEditor SetPageBackground(uint pageBackgroundColor)
        {
            if (!ColorPalette.IsValidColor(pageBackgroundColor))
            {
                throw new ArgumentException("PageBackgroundColor");
            }

            MultiScript.Pages[PageIndex].ColorBackground = pageBackgroundColor;
            CurrentPageBackground = pageBackgroundColor;
            ComputePage();

            return this;
        }
    }
}

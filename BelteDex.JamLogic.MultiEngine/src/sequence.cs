/*
 * Turns a parsed multi script into one drawn pixel matrix per page plus a sorted timeline of frame
 * steps, and writes that timeline out as a GIF. LoadScript or LoadScriptStatic clears earlier
 * state and applies auto-font to the script. It then pre-scans each page for dynamic, beacon and
 * conspicuity tags, draws the page into a Matrix, and builds a child Sequence for each text
 * rectangle on that page. ComputeSteps then merges the flash, move, off-time and child timings of
 * every page into _steps, so it has to run after the matrices exist. DrawForTime maps an absolute
 * time to a page and paints the children on top. WriteAnimatedGifInternal walks the steps, renders
 * each one, spreads card-based signs into cells, scales the image and, when beacons exist, frames
 * it with flashing corner circles whose timing splits a step into several GIF frames.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using BelteDex.Utilities;
using SkiaSharp;
using BelteDex.Imaging;
using BelteDex.JamLogic.Model;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Containers;
using BelteDex.JamLogic.Model.Templates;
using BelteDex.JamLogic.MultiEngine.Buffers;
using BelteDex.JamLogic.MultiEngine.Constants;
using BelteDex.JamLogic.MultiEngine.Tags;
using VmsTemplate = BelteDex.JamLogic.Model.Templates.VmsTemplate;

namespace BelteDex.JamLogic.MultiEngine
{
    /// <summary>
    /// Holds the drawn pages of one script, or of one text rectangle when built as a child,
    /// together with the moments at which the displayed image changes; the loaders and several page
    /// getters lock on the instance itself.
    /// </summary>
    public class Sequence
    {
        #region members
        /// <summary>
        /// Drawing parameters handed to every Matrix and child Sequence; a null argument is
        /// replaced by the default, so this is never null after construction.
        /// </summary>
        private MultiParameters _parameters;
        /// <summary>
        /// Pixel size of the drawing area: the template size for a top-level sequence, or the
        /// rectangle size for a child built with the rectangle constructor.
        /// </summary>
        private int _matrixSizeX;
        private int _matrixSizeY;
        /// <summary>
        /// Position of a child inside its parent page, used by the parent's DrawForTime to place
        /// the child's pixels; Init sets both offsets to zero.
        /// </summary>
        private int _matrixOffsetX;
        private int _matrixOffsetY;
        /// <summary>
        /// One drawn Matrix per page in script order; the list index is the page number used by
        /// steps, beacon and conspicuity keys, dynamic tags and sub-sequence keys.
        /// </summary>
        private List<Matrix> _matrices = new List<Matrix>();
        /// <summary>
        /// End of the whole timeline, set by ComputeSteps; GetStepTime uses it as the end of the
        /// last step, so it must be recomputed whenever the steps change.
        /// </summary>
        private int _totalTime;
        /// <summary>
        /// Fallback image returned by DrawForTime when there are no pages, during a page's off
        /// time, or past the end of the timeline, and by GetVmsMatrix when nothing is loaded.
        /// </summary>
        private Matrix _blackMatrix;
        /// <summary>
        /// Moments at which the displayed image changes, each carrying its start time, page and
        /// refresh flag; ComputeSteps keeps it sorted and free of duplicate times.
        /// </summary>
        private List<FrameStep> _steps = new List<FrameStep>();
        private DmsSignType _signType = DmsSignType.VmsDmsPavicom;
        private DmsColorScheme _colorScheme = DmsColorScheme.OneBit;
        private VmsTemplate _template;
        /// <summary>
        /// Child sequences for text rectangles, each paired with the index of the page it belongs
        /// to; one page may own several children.
        /// </summary>
        private List<Pair<int, Sequence>> _subSequences = new List<Pair<int, Sequence>>();
        #endregion

        #region contructors


        /// <summary>
        /// Init a tviewer vms sequence
        /// </summary>
        /// <param name="parameters"></param>
        /// <param name="template"></param>
        public Sequence(MultiParameters parameters, VmsTemplate template)
        {
            // All setup lives in Init, so an existing instance can be reset for a new template by
            // calling Init again instead of constructing a new one.
            Init(parameters, template);
        }

        /// <summary>
        /// Init a JLS sequence
        /// </summary>
        /// <param name="parameters"></param>
        /// <param name="template"></param>
        public void Init(MultiParameters parameters, VmsTemplate template)
        {
            // Null arguments fall back to the default parameters and template rather than
            // throwing.
            if (parameters == null) parameters = MultiParameters.DefaultMultiParameters;
            if (template == null) template = VmsTemplate.DefaultVmsTemplate;

            // Every size, list and dictionary is reset first, so a second call to Init leaves
            // nothing from the earlier template or script behind.
            _matrixSizeX = 0;
            _matrixSizeY = 0;
            _totalTime = 0;
            _blackMatrix = null;
            _matrices = new List<Matrix>();
            _steps = new List<FrameStep>();
            _signType = DmsSignType.VmsDmsPavicom;
            _colorScheme = DmsColorScheme.OneBit;
            _subSequences = new List<Pair<int, Sequence>>();

            _parameters = parameters;
            _template = template;
            // Sign type and color scheme come from the template and replace the defaults assigned
            // just above.
            _signType = _template.SignType;
            _colorScheme = _template.ColorScheme;
            _matrixOffsetX = 0;
            _matrixOffsetY = 0;
            PageDynamicTag = new List<int>();
            PageBeacon = new Dictionary<int, BeaconManufacturerString>();
            PageConspicuity = new Dictionary<int, ConspicuityManufacturerString>();

            // A width or height below 1 throws before any Matrix is built, so every later Matrix
            // and the black fallback always have a real size.
            if (_template.Width < 1 || _template.Height < 1) throw new InvalidOperationException("Width and height value in templates are illegal");
            _matrixSizeX = _template.Width;
            _matrixSizeY = _template.Height;

            // The fallback is pre-filled with 0xff000000 so that blank output is a full-size array
            // of the same dimensions as a drawn page, never null.
            _blackMatrix = new Matrix(_matrixSizeX, _matrixSizeY, _parameters);
            _blackMatrix.FillMatrix(0xff000000);
            // Overflow starts at None here; LoadScript resets it again and then ORs in the result
            // of every page and child.
            Overflow = MatrixDrawingOverflow.None;
        }

        /// <summary>
        /// Use for rectangle sub-sequences
        /// </summary>
        /// <param name="parameters"></param>
        /// <param name="template"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <param name="offsetX"></param>
        /// <param name="offsetY"></param>
        public Sequence(MultiParameters parameters, VmsTemplate template, int width, int height, int offsetX, int offsetY)
        {
            // Same null fallbacks as Init, but this constructor does not call Init because its
            // size comes from the rectangle arguments instead of the template.
            if (parameters == null) parameters = MultiParameters.DefaultMultiParameters;
            if (template == null) template = VmsTemplate.DefaultVmsTemplate;

            PageDynamicTag = new List<int>();
            PageBeacon = new Dictionary<int, BeaconManufacturerString>();
            PageConspicuity = new Dictionary<int, ConspicuityManufacturerString>();

            _parameters = parameters;
            _template = template;
            _signType = _template.SignType;
            _colorScheme = _template.ColorScheme;
            // The offsets locate this child inside the parent page; the parent's DrawForTime
            // copies the child's output to this position.
            _matrixOffsetX = offsetX;
            _matrixOffsetY = offsetY;

            // Only the rectangle size is checked here, not the template's; a rectangle with zero
            // width or height throws.
            if (width < 1 || height < 1) throw new InvalidOperationException("Width and height value in templates are illegal");
            _matrixSizeX = width;
            _matrixSizeY = height;

            _blackMatrix = new Matrix(_matrixSizeX, _matrixSizeY, _parameters);
            _blackMatrix.FillMatrix(0xff000000);
            Overflow = MatrixDrawingOverflow.None;
        }
        #endregion

        #region properties
        /// <summary>
        /// Combined overflow flags from every page and child rectangle of the last load; None means
        /// the whole script fitted the drawing area.
        /// </summary>
        public MatrixDrawingOverflow Overflow { get; set; }
        /// <summary>
        /// Page indexes holding Format elements, one entry per such element, so a page may appear
        /// several times; ComputeSteps flags every step of a listed page as needing refresh.
        /// </summary>
        public List<int> PageDynamicTag { get; set; }
        /// <summary>
        /// Beacon tag per page index; while it holds any entry, GIF output draws beacon circles
        /// around each frame and splits steps into flash frames.
        /// </summary>
        public Dictionary<int, BeaconManufacturerString> PageBeacon { get; set; }
        /// <summary>
        /// Conspicuity tag per page index, filled while pages are pre-scanned during loading.
        /// </summary>
        public Dictionary<int, ConspicuityManufacturerString> PageConspicuity { get; set; }
        private MultiScript _lastMultiScript;
        /// <summary>
        /// Script most recently handed to or parsed by a LoadScript overload; it keeps the script
        /// as given, before auto-font is applied.
        /// </summary>
        public MultiScript LastMultiParameters
        {
            get { return _lastMultiScript; }
            set { _lastMultiScript = value; }
        }
        #endregion

        #region public methods
        /// <summary>
        /// Flush multiple sequence without block watermark images
        /// </summary>
        public void Flush()
        {
            // Clears pages, children and per-page tags but leaves _steps, sizes and the black
            // fallback alone; the loaders call it first and rebuild the steps with ComputeSteps at
            // the end.
            _matrices.Clear();
            _subSequences.Clear();
            PageDynamicTag.Clear();
            PageBeacon.Clear();
            PageConspicuity.Clear();
        }

        /// <summary>
        /// Parses the message script, loads it into a throwaway Sequence and reports whether no
        /// page or text rectangle overflowed; a parse error counts as not fitting.
        /// </summary>
        public static bool IsMessageFitInDevice(VmsTemplate template, MultiParameters parameters,  Message message)
        {
            MultiScript multiScript = new MultiScript(parameters, template);
            if (multiScript.ParseScript(message.Script) != DmsMultiSyntaxError.MultiNoError) return false;

            Sequence sequence = new Sequence(parameters, template);
            sequence.LoadScript(multiScript, message.Graphics.ToList());

            return sequence.Overflow == MatrixDrawingOverflow.None;
        }

        public DmsMultiSyntaxError LoadScript(string multi, bool withTiming = true)
        {
            // Parsing starts at position 0, and the new script uses the full matrix size, zero
            // offsets, no graphics and the template's auto-font mappings.
            int pos = 0;
            _lastMultiScript = new MultiScript(_parameters, _signType, _colorScheme, null, _matrixSizeX, _matrixSizeY, 0, 0, _template.AutoFontMappings);
            DmsMultiSyntaxError error = _lastMultiScript.ParseScript(multi, ref pos);
            // Pages are drawn only when parsing succeeds; on a parse error the earlier pages and
            // steps stay as they were and only the error is returned.
            if (error == DmsMultiSyntaxError.MultiNoError) LoadScript(_lastMultiScript, null, withTiming);
            return error;
        }

        /// <summary>
        /// Same as the overload above, except the graphics list is handed both to the parser and to
        /// the drawing pass.
        /// </summary>
        public DmsMultiSyntaxError LoadScript(string multi, List<Graphic> graphics, bool withTiming = true)
        {
            int pos = 0;
            _lastMultiScript = new MultiScript(_parameters, _signType, _colorScheme, graphics, _matrixSizeX, _matrixSizeY, 0, 0, _template.AutoFontMappings);
            DmsMultiSyntaxError error = _lastMultiScript.ParseScript(multi, ref pos);
            if (error == DmsMultiSyntaxError.MultiNoError) LoadScript(_lastMultiScript, graphics, withTiming);
            return error;
        }

        public void LoadScript(MultiScript multi, List<Graphic> graphics, bool withTiming = true)
        {
            // Locking on the instance keeps getters that take the same lock from reading a
            // half-built list of pages.
            lock (this)
            {
                _lastMultiScript = multi;

                // Flush empties the per-page dictionaries here because the pre-scan below adds to
                // them with Dictionary.Add, which would throw on keys left from an earlier load.
                Flush();
                Overflow = MatrixDrawingOverflow.None;
                int nbPages = 0;
                // lastFont and lastJustif are passed by ref through every page, so whatever
                // DrawMulti leaves in them carries over into the next page.
                int lastFont = -1;
                JustificationLine lastJustif = JustificationLine.MiddleLine;

                // Auto-font runs with the matrix width before any page is drawn, and the script it
                // returns replaces multi for the loop that follows.
                multi = multi.PerformAutoFont(false, true, _matrixSizeX);
                foreach (MultiPage page in multi.Pages)
                {
                    // Tags are recorded before drawing; the total page count is passed so a global
                    // beacon can be copied onto every page.
                    PreScanExternalElements(page, nbPages, multi.Pages.Count);

                    Matrix matrix = new Matrix(_matrixSizeX, _matrixSizeY, _parameters);
                    // withTiming goes down to the drawing pass; LoadScriptStatic passes false
                    // instead.
                    matrix.DrawMulti(page, ref lastFont, ref lastJustif, _signType, _colorScheme, withTiming, graphics);

                    _matrices.Add(matrix);
                    // Overflow flags are OR-combined, so a single overflowing page marks the whole
                    // sequence.
                    Overflow |= matrix.TooBig;

                    // Each text rectangle becomes a child Sequence sized and positioned as the
                    // rectangle and loaded recursively with the same graphics and timing; the
                    // child's overflow counts for this sequence too.
                    foreach (MultiScript rect in page.TextRectangles)
                    {
                        Sequence subSequence = new Sequence(_parameters, _template, rect.Width, rect.Height, rect.X, rect.Y);
                        subSequence.LoadScript(rect, graphics, withTiming);
                        Overflow |= subSequence.Overflow;

                        // Keyed by the page index so DrawForTime and ComputeSteps attach the child
                        // only while this page is showing.
                        _subSequences.Add(new Pair<int, Sequence>(nbPages, subSequence));

                        // Only the rectangle's first page is pre-scanned, under the parent's page
                        // index and with the rectangle's own page count, so tags inside a
                        // rectangle land on the parent page.
                        if (rect.Pages.Count > 0)
                        {
                            PreScanExternalElements(rect.Pages[0], nbPages, rect.Pages.Count);
                        }
                    }

                    nbPages++;
                }
                // Steps are built last because they read the flash and move buffers of every
                // matrix and the steps already computed by each child.
                ComputeSteps(withTiming);
            }
        }

        /// <summary>
        /// Loads a single page of the script, stored as page 0 with timing off, so the result is a
        /// still view of that page alone.
        /// </summary>
        public void LoadScriptStatic(MultiScript multi, List<Graphic> graphics, int pageNb)
        {
            lock (this)
            {
                _lastMultiScript = multi;

                Flush();
                Overflow = MatrixDrawingOverflow.None;
                int nbPages = 0;
                int lastFont = -1;
                JustificationLine lastJustif = JustificationLine.MiddleLine;

                foreach (MultiPage page in multi.PerformAutoFont(false, true, _matrixSizeX).Pages)
                {
                    // Pages up to the chosen one are pre-scanned with index 0 and a page count of
                    // 1; every branch except the global beacon one stores nothing unless
                    // isCurrentPage is true, so only the chosen page's tags are kept.
                    PreScanExternalElements(page, 0, 1, nbPages == pageNb);
                    if (nbPages == pageNb)
                    {
                        // Only the chosen page is drawn, with timing off, and it becomes the sole
                        // entry in _matrices.
                        Matrix matrix = new Matrix(_matrixSizeX, _matrixSizeY, _parameters);
                        matrix.DrawMulti(page, ref lastFont, ref lastJustif, _signType, _colorScheme, false, graphics);

                        _matrices.Add(matrix);
                        Overflow |= matrix.TooBig;

                        foreach (MultiScript rect in page.TextRectangles)
                        {
                            Sequence subSequence = new Sequence(_parameters, _template, rect.Width, rect.Height, rect.X, rect.Y);
                            subSequence.LoadScript(rect, graphics, false);
                            Overflow |= subSequence.Overflow;

                            // Children are keyed to page 0 because the chosen page is the only
                            // page stored.
                            _subSequences.Add(new Pair<int, Sequence>(0, subSequence));
                        }
                        // Pages after the chosen one are neither pre-scanned nor drawn.
                        break;
                    }
                    // we need continuous line font/justif
                    foreach (MultiContent element in page.Lines.SelectMany(line => line.Elements))
                    {
                        // Each skipped page is not drawn, so its last element's font and
                        // justification are copied here instead; for example, if page 0 ends on
                        // font 2 and pageNb is 1, page 1 is drawn starting from font 2.
                        lastFont = element.Font;
                        lastJustif = element.Justification;
                    }
                    nbPages++;
                }
                // With withTiming false, ComputeSteps only adds a start step for a page without
                // flash buffers, and skips move, off-time and child steps entirely.
                ComputeSteps(false);
            }
        }
        #endregion

        #region Gif methods
        /// <summary>
        /// Write a png image for the first sequence
        /// </summary>
        /// <param name="fileName">GIF file name to write</param>
        public void WriteGif(string fileName)
        {
            // A scale factor of 1 keeps one image pixel per matrix pixel.
            WriteGif(fileName, 1);
        }

        /// <summary>
        /// Write a png image for the first sequence
        /// </summary>
        /// <param name="fileName">GIF file name to write</param>
        /// <param name="scaleFactor">Scale factor</param>
        public void WriteGif(string fileName, double scaleFactor)
        {
            AnimatedGifEncoder enc = new AnimatedGifEncoder();
            enc.Output(fileName);
            // The range 0 to 1 writes only step 0, the image at the very start of the timeline;
            // with beacons defined that one step can still produce several frames.
            WriteAnimatedGifInternal(enc, 0, 1, scaleFactor);
        }

        /// <summary>
        /// Write a png image for the first sequence
        /// </summary>
        /// <param name="stream">memory stream to write gif</param>
        public void WriteGif(MemoryStream stream)
        {
            WriteGif(stream, 1);
        }

        /// <summary>
        /// Write a png image for the first sequence
        /// </summary>
        /// <param name="stream">memory stream to write gif</param>
        /// <param name="scaleFactor">Scale factor</param>
        public void WriteGif(MemoryStream stream, double scaleFactor)
        {
            // Same as the file overload but encodes into the given stream.
            AnimatedGifEncoder enc = new AnimatedGifEncoder();
            enc.Start(stream);
            WriteAnimatedGifInternal(enc, 0, 1, scaleFactor);
        }

        /// <summary>
        /// Write a partial png image for the first sequence
        /// </summary>
        /// <param name="stream">memory stream to write gif</param>
        /// <param name="page">page to view</param>
        /// <param name="scaleFactor">Scale factor</param>
        public void WriteGifPage(MemoryStream stream, int page, double scaleFactor)
        {
            AnimatedGifEncoder enc = new AnimatedGifEncoder();
            enc.Start(stream);
            // Adds up the on and off times of every earlier page to find the start of the
            // requested page; for example, pages with (on, off) of (3000, 0) and (2000, 500) put
            // page 2 at 5500.
            int time = 0;
            for (int i = 0; i < page; i++)
            {
                time += GetPageTimeOn(i) + GetPageTimeOff(i);
            }
            // Adds step durations until the running total reaches the page start, then moves one
            // step past it; for example, with steps at 0, 1000 and 3000 and a page start of 3000,
            // the loop stops at step 2, the step that begins at 3000. For page 0 the loop never
            // runs and step 0 is written.
            int timeLeft = 0;
            int step;
            for (step = 0; step < time; step++)
            {
                timeLeft += GetStepTime(step);
                if (timeLeft >= time)
                {
                    step++;
                    break;
                }
            }
            // Writes just that one step, which becomes the page's image.
            WriteAnimatedGifInternal(enc, step, step + 1, scaleFactor);
        }

        /// <summary>
        /// Write an animated gif for this sequence
        /// </summary>
        /// <param name="stream">memory stream to write gif</param>
        public void WriteAnimatedGif(MemoryStream stream)
        {
            WriteAnimatedGif(stream, 1);
        }

        /// <summary>
        /// Write an animated gif for this sequence at a given scale
        /// </summary>
        /// <param name="stream">memory stream to write gif</param>
        /// <param name="scaleFactor">Scale factor</param>
        public void WriteAnimatedGif(MemoryStream stream, double scaleFactor)
        {
            AnimatedGifEncoder enc = new AnimatedGifEncoder();
            enc.Start(stream);
            // Covers every step, so the GIF shows the whole timeline once.
            WriteAnimatedGifInternal(enc, 0, _steps.Count, scaleFactor);
        }

        /// <summary>
        /// Write an animated gif for this sequence at a given scale
        /// </summary>
        /// <param name="fileName">Animated GIF file name to write</param>
        public void WriteAnimatedGif(string fileName)
        {
            WriteAnimatedGif(fileName, 1);
        }

        /// <summary>
        /// Write an animated gif for this sequence at a given scale
        /// </summary>
        /// <param name="fileName">Animated GIF file name to write</param>
        /// <param name="scaleFactor">Scale factor</param>
        public void WriteAnimatedGif(string fileName, double scaleFactor)
        {
            AnimatedGifEncoder enc = new AnimatedGifEncoder();
            enc.Output(fileName);
            WriteAnimatedGifInternal(enc, 0, _steps.Count, scaleFactor);
        }

        private void WriteAnimatedGifInternal(AnimatedGifEncoder enc, int startStep, int endStep, double scaleFactor)
        {
            // The color set as transparent is the same one used below to clear the beacon border
            // and paint unlit beacons, so those areas come out transparent in the GIF.
            enc.SetTransparent(247, 248, 243);
            enc.SetQuality(1);
            enc.SetRepeat(0);

            //// the transparent vms pixel will be voiced out with a RGB(247,248,243)
            int width = _matrixSizeX;
            int height = _matrixSizeY;

            // Card-based character signs get a one-pixel gap after each card column and each card
            // row, and line signs get gaps only between rows, matching the layout TransformForView
            // produces; for example, width 96 with CardWidth 6 becomes 96 + 16 - 1 = 111, which is
            // 15 gaps between 16 cards.
            if (_template.SignType == DmsSignType.VmsDmsSevc || _template.SignType == DmsSignType.VmsDmsSevcWithFilter)
            {
                width = _template.Width + _template.Width / _template.CardWidth - 1;
                height = _template.Height + _template.Height / _template.CardHeight - 1;
            }
            else if (_template.SignType == DmsSignType.VmsLinSevcWithFilter || _template.SignType == DmsSignType.VmsLinSevc)
            {
                height = _template.Height + _template.Height / _template.CardHeight - 1;
            }

            // The scaled size is truncated toward zero; for example, 111 at a scale of 2.5 gives
            // 277.
            int imageWidth = (int)(width * scaleFactor);
            int imageHeight = (int)(height * scaleFactor);

            #region Beacons properties
            // Beacon state carried from step to step: timeBeacon is what is left of the current
            // 500-unit flash slot, lastBeaconRemaining is the leftover used as the last frame's
            // delay, timeBeaconTemp is a remainder held over from the previous step, and the three
            // booleans record which beacons are lit in each mode.
            int timeBeacon = 500;
            const int timeBeaconDefault = 500;
            double nbFlash = 0;
            bool beaconFlashState1A = true;
            int timeBeaconTemp = 0;
            bool topBottomBeaconState = true;
            bool leftRightBeaconState = true;
            int lastBeaconRemaining = 0;
            #endregion

            for (int i = startStep; i < endStep; i++)
            {
                int actualPage = GetPageOfStep(i);
                // When a step moves to a different page whose beacon mode differs from the
                // previous page's, all beacon state resets so the new pattern starts fresh; a page
                // without a beacon entry never triggers the reset.
                if (i != 0 && PageBeacon.ContainsKey(actualPage) && PageBeacon.ContainsKey(GetPageOfStep(i - 1))
                    && actualPage != GetPageOfStep(i - 1) && PageBeacon[actualPage].Mode != PageBeacon[GetPageOfStep(i - 1)].Mode)
                {
                    timeBeacon = timeBeaconDefault;
                    nbFlash = 0;
                    beaconFlashState1A = true;
                    timeBeaconTemp = 0;
                    topBottomBeaconState = true;
                    leftRightBeaconState = true;
                    lastBeaconRemaining = 0;
                }

                // Once the current slot is used up, the lit beacons swap unless a remainder is
                // pending, and a new 500-unit slot starts, with lastBeaconRemaining taking the
                // zero or negative overrun.
                if (timeBeacon <= 0)
                {
                    if (lastBeaconRemaining == 0)
                    {
                        leftRightBeaconState = !leftRightBeaconState;
                        topBottomBeaconState = !topBottomBeaconState;
                        beaconFlashState1A = !beaconFlashState1A;
                    }

                    lastBeaconRemaining = timeBeacon;
                    timeBeacon = timeBeaconDefault;
                }

                // Renders the full image at this step's start time, child rectangles included.
                uint[] data = DrawForTime(_steps[i].Time);

                if (_template.SignType == DmsSignType.VmsDmsSevc || _template.SignType == DmsSignType.VmsDmsSevcWithFilter
                    || _template.SignType == DmsSignType.VmsLinSevcWithFilter || _template.SignType == DmsSignType.VmsLinSevc)
                {
                    // Spreads the pixels into cards with gap lines, so the data matches the width
                    // and height computed above.
                    data = TransformForView(data, width, height);
                }

                // Scales the image to its output size by nearest-neighbor sampling.
                uint[] data2 = GraphicUtility.NearestNeighborFit(data, width, height, imageWidth, imageHeight);
                if (_template.ColorScheme == DmsColorScheme.OneBit)
                {
                    // on doit eliminer les dernières colonnes/lignes pour qu'elles soient transparentes
                    GraphicUtility.SetAlpha(data2);
                }


                // A missing or single-color list leaves the pixels unchanged; the filter applies
                // only when more than one color is supported.
                if (_parameters.SupportedColors is not null && _parameters.SupportedColors.Count() > 1)
                {
                    //// Si un filtre de couleur est actif on remplace la couleur
                    //// des pixel par la couleur demandée par le filtre ambre
                    GraphicUtility.ColorToFilteredList(data2, _parameters.SupportedColors);
                }

                // With any beacon defined, the step is drawn on a larger canvas with corner
                // circles and may become several GIF frames, one per flash change; otherwise it
                // becomes a single frame that lasts the step's duration.
                if (PageBeacon.Count > 0)
                {
                    // time here is this step's duration, not its start time.
                    int time = GetStepTime(i);

                    if (i != 0)
                    {
                        int lastTime = GetStepTime(i - 1);
                        // nbFlash counts the 500-unit slots the step touches, rounded up; for
                        // example, a 1200-long step gives 3.
                        nbFlash = Math.Ceiling(((double)time / timeBeaconDefault));

                        // One more flash is added when this step reaches a full slot and the step
                        // before it was longer than one; for example, a previous step of 800
                        // followed by 1000 raises nbFlash from 2 to 3.
                        if (lastTime > timeBeaconDefault && time >= timeBeaconDefault)
                        {
                            nbFlash++;
                        }

                        // For a short step, its length comes off the current slot, and an overrun
                        // (negative timeBeacon) adds a flash for the switch inside the step; for
                        // example, timeBeacon 300 and time 400 give lastBeaconRemaining 400,
                        // timeBeacon -100 and nbFlash 2.
                        if (time < timeBeaconDefault)
                        {
                            timeBeaconTemp = timeBeacon;
                            lastBeaconRemaining = time % timeBeaconDefault;
                            timeBeacon = timeBeacon - lastBeaconRemaining;

                            if (timeBeacon < 0)
                            {
                                nbFlash++;
                            }
                        }
                        else
                        {
                            // For a long step, timeBeaconTemp keeps what was left of the current
                            // slot, the rest is cut into 500-unit slots, and the leftover after
                            // the last full slot becomes lastBeaconRemaining; for example,
                            // timeBeacon 200 and time 1300 give lastBeaconRemaining 100 and
                            // timeBeacon 400.
                            timeBeaconTemp = timeBeacon;
                            lastBeaconRemaining = (time - timeBeaconTemp) % timeBeaconDefault;
                            timeBeacon = timeBeaconDefault - lastBeaconRemaining;
                        }
                    }
                    else if (time < timeBeaconDefault)
                    {
                        // The first step takes its length modulo 500 off the initial slot, and
                        // both branches compute the same values; for example, time 1300 gives
                        // lastBeaconRemaining 300, nbFlash 3 and timeBeacon 200.
                        lastBeaconRemaining = time % timeBeaconDefault;
                        nbFlash = Math.Ceiling(((double)time / timeBeaconDefault));
                        timeBeacon = timeBeacon - lastBeaconRemaining;
                    }
                    else
                    {
                        lastBeaconRemaining = time % timeBeaconDefault;
                        nbFlash = Math.Ceiling(((double)time / timeBeaconDefault));
                        timeBeacon = timeBeacon - lastBeaconRemaining;
                    }

                    // The border on each side is 30% of the scaled image height, truncated, and
                    // each beacon is a circle of that diameter centered in a corner square; for
                    // example, an image height of 100 gives a 30-pixel border and circles of
                    // radius 15 centered at (15, 15).
                    int beaconFrameDiameter = (int)(imageHeight * 0.3);
                    // Defaults to Off for steps whose page has no beacon entry.
                    BeaconMode beaconMode = BeaconMode.Off;
                    if (PageBeacon.ContainsKey(GetPageOfStep(i)))
                    {
                        beaconMode = PageBeacon[GetPageOfStep(i)].Mode;
                    }

                    // The pixel array is pinned so its address can be handed to SkiaSharp, which
                    // copies the pixels; the pin is released right after the copy.
                    GCHandle pinnedArray = GCHandle.Alloc(data2, GCHandleType.Pinned);
                    using (var skImage = SKImage.FromPixelCopy(new SKImageInfo(imageWidth, imageHeight), pinnedArray.AddrOfPinnedObject()))
                    {
                        pinnedArray.Free();
                        // The canvas grows by the border on every side and is cleared to the
                        // transparent color before the image is drawn inset by that border.
                        using (var skBitmap = new SKBitmap(imageWidth + beaconFrameDiameter * 2, imageHeight + beaconFrameDiameter * 2, false))
                        using (var skCanvas = new SKCanvas(skBitmap))
                        {
                            skCanvas.Clear(new SKColor(247, 248, 243));
                            skCanvas.DrawImage(skImage, new SKPoint(beaconFrameDiameter, beaconFrameDiameter));
                            // Unlit beacons are painted in the transparent color and lit ones in
                            // orange, so a circle switches off by being painted over in place.
                            SKPaint offFramePaint = new SKPaint()
                            {
                                Style = SKPaintStyle.Fill,
                                Color = new SKColor(247, 248, 243)
                            };
                            SKPaint onFramePaint = new SKPaint()
                            {
                                Style = SKPaintStyle.Fill,
                                Color = SKColors.Orange
                            };

                            // Each mode paints the same four corner circles on the same canvas and
                            // differs only in which corners are lit for each state; the timing
                            // branches are identical across modes.
                            switch (beaconMode)
                            {
                                // TopBottom lights both top circles in one state and both bottom
                                // circles in the other.
                                case BeaconMode.TopBottom:
                                    {
                                        // Each pass repaints the circles for the current state and
                                        // may emit a frame; the state flips after each
                                        // intermediate frame, so consecutive frames alternate
                                        // which pair is lit.
                                        for (float f = 0; f < nbFlash; f++)
                                        {
                                            if (topBottomBeaconState)
                                            {
                                                // top left
                                                skCanvas.DrawCircle(beaconFrameDiameter / 2, beaconFrameDiameter / 2,
                                                    beaconFrameDiameter / 2, onFramePaint);

                                                // top right
                                                skCanvas.DrawCircle(imageWidth + beaconFrameDiameter * 3 / 2, beaconFrameDiameter / 2,
                                                    beaconFrameDiameter / 2, onFramePaint);

                                                // bottom right
                                                skCanvas.DrawCircle(imageWidth + beaconFrameDiameter * 3 / 2, imageHeight + beaconFrameDiameter * 3 / 2,
                                                    beaconFrameDiameter / 2, offFramePaint);

                                                // bottom left
                                                skCanvas.DrawCircle(beaconFrameDiameter / 2, imageHeight + beaconFrameDiameter * 3 / 2,
                                                    beaconFrameDiameter / 2, offFramePaint);
                                            }

                                            if (!topBottomBeaconState)
                                            {
                                                // top left
                                                skCanvas.DrawCircle(beaconFrameDiameter / 2, beaconFrameDiameter / 2,
                                                    beaconFrameDiameter / 2, offFramePaint);

                                                // top right
                                                skCanvas.DrawCircle(imageWidth + beaconFrameDiameter * 3 / 2, beaconFrameDiameter / 2,
                                                    beaconFrameDiameter / 2, offFramePaint);

                                                // bottom right
                                                skCanvas.DrawCircle(imageWidth + beaconFrameDiameter * 3 / 2, imageHeight + beaconFrameDiameter * 3 / 2,
                                                    beaconFrameDiameter / 2, onFramePaint);

                                                // bottom left
                                                skCanvas.DrawCircle(beaconFrameDiameter / 2, imageHeight + beaconFrameDiameter * 3 / 2,
                                                    beaconFrameDiameter / 2, onFramePaint);
                                            }

                                            // The last pass takes the leftover delay:
                                            // lastBeaconRemaining while the slot is still open
                                            // (500 when it is zero, then cleared), or the size of
                                            // the overrun when timeBeacon went negative.
                                            if (f == nbFlash - 1)
                                            {
                                                if (timeBeacon >= 0)
                                                {
                                                    if (lastBeaconRemaining == 0)
                                                    {
                                                        lastBeaconRemaining = timeBeaconDefault;
                                                    }
                                                    enc.SetDelay(lastBeaconRemaining);
                                                    lastBeaconRemaining = 0;
                                                }
                                                else if (timeBeacon < 0)
                                                {
                                                    enc.SetDelay(Math.Abs(timeBeacon));
                                                }
                                                else
                                                {
                                                    enc.SetDelay(timeBeaconDefault);
                                                }
                                                enc.AddFrame(imageWidth + beaconFrameDiameter * 2, imageHeight + beaconFrameDiameter * 2, GraphicUtility.ArgbToBgr(skBitmap.GetPixelSpan()));
                                            }
                                            else if (timeBeaconTemp != 0)
                                            {
                                                enc.SetDelay(timeBeaconTemp);
                                                enc.AddFrame(imageWidth + beaconFrameDiameter * 2, imageHeight + beaconFrameDiameter * 2, GraphicUtility.ArgbToBgr(skBitmap.GetPixelSpan()));
                                                topBottomBeaconState = !topBottomBeaconState;
                                                timeBeaconTemp = 0;
                                            }
                                            else if (f != nbFlash - 1 && time > timeBeaconDefault)
                                            {
                                                enc.SetDelay(timeBeaconDefault);
                                                enc.AddFrame(imageWidth + beaconFrameDiameter * 2, imageHeight + beaconFrameDiameter * 2, GraphicUtility.ArgbToBgr(skBitmap.GetPixelSpan()));
                                                topBottomBeaconState = !topBottomBeaconState;
                                            }
                                        }
                                        break;
                                    }
                                // LeftRight lights the top-left and bottom-left circles in one
                                // state and the two right circles in the other, using
                                // leftRightBeaconState with the same timing branches as TopBottom.
                                case BeaconMode.LeftRight:
                                    {
                                        for (float f = 0; f < nbFlash; f++)
                                        {
                                            if (leftRightBeaconState)
                                            {
                                                // top left
                                                skCanvas.DrawCircle(beaconFrameDiameter / 2, beaconFrameDiameter / 2,
                                                    beaconFrameDiameter / 2, onFramePaint);

                                                // top right
                                                skCanvas.DrawCircle(imageWidth + beaconFrameDiameter * 3 / 2, beaconFrameDiameter / 2,
                                                    beaconFrameDiameter / 2, offFramePaint);

                                                // bottom right
                                                skCanvas.DrawCircle(imageWidth + beaconFrameDiameter * 3 / 2, imageHeight + beaconFrameDiameter * 3 / 2,
                                                    beaconFrameDiameter / 2, offFramePaint);

                                                // bottom left
                                                skCanvas.DrawCircle(beaconFrameDiameter / 2, imageHeight + beaconFrameDiameter * 3 / 2,
                                                    beaconFrameDiameter / 2, onFramePaint);
                                            }

                                            if (!leftRightBeaconState)
                                            {
                                                // top left
                                                skCanvas.DrawCircle(beaconFrameDiameter / 2, beaconFrameDiameter / 2,
                                                    beaconFrameDiameter / 2, offFramePaint);

                                                // top right
                                                skCanvas.DrawCircle(imageWidth + beaconFrameDiameter * 3 / 2, beaconFrameDiameter / 2,
                                                    beaconFrameDiameter / 2, onFramePaint);

                                                // bottom right
                                                skCanvas.DrawCircle(imageWidth + beaconFrameDiameter * 3 / 2, imageHeight + beaconFrameDiameter * 3 / 2,
                                                    beaconFrameDiameter / 2, onFramePaint);

                                                // bottom left
                                                skCanvas.DrawCircle(beaconFrameDiameter / 2, imageHeight + beaconFrameDiameter * 3 / 2,
                                                    beaconFrameDiameter / 2, offFramePaint);
                                            }

                                            if (f == nbFlash - 1)
                                            {
                                                if (timeBeacon >= 0)
                                                {
                                                    if (lastBeaconRemaining == 0)
                                                    {
                                                        lastBeaconRemaining = timeBeaconDefault;
                                                    }
                                                    enc.SetDelay(lastBeaconRemaining);
                                                    lastBeaconRemaining = 0;
                                                }
                                                else if (timeBeacon < 0)
                                                {
                                                    enc.SetDelay(Math.Abs(timeBeacon));
                                                }
                                                else
                                                {
                                                    enc.SetDelay(timeBeaconDefault);
                                                }
                                                enc.AddFrame(imageWidth + beaconFrameDiameter * 2, imageHeight + beaconFrameDiameter * 2, GraphicUtility.ArgbToBgr(skBitmap.GetPixelSpan()));
                                            }
                                            else if (timeBeaconTemp != 0)
                                            {
                                                enc.SetDelay(timeBeaconTemp);
                                                enc.AddFrame(imageWidth + beaconFrameDiameter * 2, imageHeight + beaconFrameDiameter * 2, GraphicUtility.ArgbToBgr(skBitmap.GetPixelSpan()));
                                                leftRightBeaconState = !leftRightBeaconState;
                                                timeBeaconTemp = 0;
                                            }
                                            else if (f != nbFlash - 1 && time > timeBeaconDefault)
                                            {
                                                enc.SetDelay(timeBeaconDefault);
                                                enc.AddFrame(imageWidth + beaconFrameDiameter * 2, imageHeight + beaconFrameDiameter * 2, GraphicUtility.ArgbToBgr(skBitmap.GetPixelSpan()));
                                                leftRightBeaconState = !leftRightBeaconState;
                                            }
                                        }
                                        break;
                                    }
                                // Corners lights all four circles together or none of them,
                                // toggling beaconFlashState1A with the same timing branches.
                                case BeaconMode.Corners:
                                    {
                                        for (float f = 0; f < nbFlash; f++)
                                        {
                                            if (beaconFlashState1A)
                                            {
                                                // top left
                                                skCanvas.DrawCircle(beaconFrameDiameter / 2, beaconFrameDiameter / 2,
                                                    beaconFrameDiameter / 2, onFramePaint);

                                                // bottom right
                                                skCanvas.DrawCircle(imageWidth + beaconFrameDiameter * 3 / 2, imageHeight + beaconFrameDiameter * 3 / 2,
                                                    beaconFrameDiameter / 2, onFramePaint);

                                                // bottom left
                                                skCanvas.DrawCircle(beaconFrameDiameter / 2, imageHeight + beaconFrameDiameter * 3 / 2,
                                                    beaconFrameDiameter / 2, onFramePaint);

                                                // top right
                                                skCanvas.DrawCircle(imageWidth + beaconFrameDiameter * 3 / 2, beaconFrameDiameter / 2,
                                                    beaconFrameDiameter / 2, onFramePaint);
                                            }

                                            if (!beaconFlashState1A)
                                            {
                                                // top left
                                                skCanvas.DrawCircle(beaconFrameDiameter / 2, beaconFrameDiameter / 2,
                                                    beaconFrameDiameter / 2, offFramePaint);

                                                // bottom right
                                                skCanvas.DrawCircle(imageWidth + beaconFrameDiameter * 3 / 2, imageHeight + beaconFrameDiameter * 3 / 2,
                                                    beaconFrameDiameter / 2, offFramePaint);

                                                // bottom left
                                                skCanvas.DrawCircle(beaconFrameDiameter / 2, imageHeight + beaconFrameDiameter * 3 / 2,
                                                    beaconFrameDiameter / 2, offFramePaint);

                                                // top right
                                                skCanvas.DrawCircle(imageWidth + beaconFrameDiameter * 3 / 2, beaconFrameDiameter / 2,
                                                    beaconFrameDiameter / 2, offFramePaint);
                                            }

                                            if (f == nbFlash - 1)
                                            {
                                                if (timeBeacon >= 0)
                                                {
                                                    if (lastBeaconRemaining == 0)
                                                    {
                                                        lastBeaconRemaining = timeBeaconDefault;
                                                    }
                                                    enc.SetDelay(lastBeaconRemaining);
                                                    lastBeaconRemaining = 0;
                                                }
                                                else if (timeBeacon < 0)
                                                {
                                                    enc.SetDelay(Math.Abs(timeBeacon));
                                                }
                                                else
                                                {
                                                    enc.SetDelay(timeBeaconDefault);
                                                }
                                                enc.AddFrame(imageWidth + beaconFrameDiameter * 2, imageHeight + beaconFrameDiameter * 2, GraphicUtility.ArgbToBgr(skBitmap.GetPixelSpan()));
                                            }
                                            else if (timeBeaconTemp != 0)
                                            {
                                                enc.SetDelay(timeBeaconTemp);
                                                enc.AddFrame(imageWidth + beaconFrameDiameter * 2, imageHeight + beaconFrameDiameter * 2, GraphicUtility.ArgbToBgr(skBitmap.GetPixelSpan()));
                                                beaconFlashState1A = !beaconFlashState1A;
                                                timeBeaconTemp = 0;
                                            }
                                            else if (f != nbFlash - 1 && time > timeBeaconDefault)
                                            {
                                                enc.SetDelay(timeBeaconDefault);
                                                enc.AddFrame(imageWidth + beaconFrameDiameter * 2, imageHeight + beaconFrameDiameter * 2, GraphicUtility.ArgbToBgr(skBitmap.GetPixelSpan()));
                                                beaconFlashState1A = !beaconFlashState1A;
                                            }
                                        }
                                        break;
                                    }
                            }
                            // The paints are created outside any using block, so they are disposed
                            // here by hand.
                            offFramePaint.Dispose();
                            onFramePaint.Dispose();
                        }
                    }
                }
                else
                {
                    // Without beacons, each step becomes exactly one frame whose delay is the
                    // step's duration.
                    enc.SetDelay(GetStepTime(i));
                    enc.AddFrame(imageWidth, imageHeight, GraphicUtility.ArgbToBgr(data2));
                }
            }
            // Ends encoding once every requested step has been added.
            enc.Finish();
        }

        #endregion

        #region LCD specific methods
        /// <summary>
        /// Spreads the matrix into cards separated by one-pixel gaps. For character signs, each
        /// CardWidth x CardHeight block is copied to (i*(CardWidth+1), j*(CardHeight+1)); for line
        /// signs, each full-width band of CardHeight rows gets the row gap only. Gap pixels keep
        /// the array's default 0. For example, a 6x8 card at column 2, row 1 lands at (14, 9). For
        /// any other sign type the result stays all zero.
        /// </summary>
        public uint[] TransformForView(uint[] bmpData, int bitmapWidth, int bitmapHeight)
        {
            int width = _template.CardWidth;
            int height = _template.CardHeight;
            // Redim uint matrix to a bitmap with leds
            int nbWidth = _matrixSizeX / width;
            int nbHeight = _matrixSizeY / height;
            uint[] tmpBmp = new uint[bitmapWidth * bitmapHeight];

            if (_template.SignType == DmsSignType.VmsDmsSevc || _template.SignType == DmsSignType.VmsDmsSevcWithFilter)
            {
                // Get each character and redim and copy it into real matrix to draw it
                for (int i = 0; i < nbWidth; i++)
                {
                    for (int j = 0; j < nbHeight; j++)
                    {
                        // Source rows are read using the template width as the stride.
                        uint[] car = Matrix.SubMatrix(bmpData, _template.Width, i * width, j * height, width, height);
                        Matrix.CopyMatrix(tmpBmp, bitmapWidth, bitmapHeight, i * (width + 1), j * (height + 1), width, height, car);
                    }
                }
            }
            else if (_template.SignType == DmsSignType.VmsLinSevcWithFilter || _template.SignType == DmsSignType.VmsLinSevc)
            {
                // Get each lin and redim and copy it into real matrix to draw it
                for (int j = 0; j < nbHeight; j++)
                {
                    uint[] car = Matrix.SubMatrix(bmpData, _template.Width, 0, j * height, _template.Width, height);
                    // Line bands are copied at the full bitmap width, so only vertical gaps are
                    // added.
                    Matrix.CopyMatrix(tmpBmp, bitmapWidth, bitmapHeight, 0, j * (height + 1), bitmapWidth, height, car);
                }
            }
            return tmpBmp;
        }
        #endregion

        #region getters
        /// <summary>
        /// Number of drawn pages: zero before loading or after Flush, and 1 after LoadScriptStatic.
        /// </summary>
        public int NbPages { get { lock (this)return _matrices.Count; } }
        public int GetNbLines(int page) { lock (this)return _matrices[page].NbLines; }
        public int GetNbChars(int page, int line) { lock (this)return _matrices[page].NbChars[line]; }
        public CarretPos GetCarretPos(int page, int line, int character)
        {
            CarretPos retVal = null;
            lock (this)
            {
                // A page index past the end returns null instead of throwing.
                if (page >= _matrices.Count) return null;
                Matrix matrix = _matrices[page];
                int pos = 0;
                if (line > 0)
                {
                    for (int i = 0; i < line; i++)
                    {
                        pos += (matrix.NbChars[i] + 1);
                    }
                }
                pos += character;
                // A position past the stored caret entries also returns null.
                if (pos < matrix.CarretXPos.Count)
                {
                    retVal = new CarretPos(matrix.CarretXPos[pos], matrix.CarretYPos[pos], matrix.CarretHeight[pos]);
                }
            }
            return retVal;
        }
        public uint[] GetMatrix(int page) { lock (this)return _matrices[page].DataMatrix; }
        public int GetMatrixOffsetX() { lock (this) return _matrixOffsetX; }
        public int GetMatrixOffsetY() { lock (this) return _matrixOffsetY; }
        /// <summary>
        /// With no pages loaded, the black fallback is returned so callers still get a full-size
        /// matrix.
        /// </summary>
        public Matrix GetVmsMatrix(int page) { if (_matrices.Count != 0)return _matrices[page]; else return _blackMatrix; }
        /// <summary>
        /// Finds the page whose on or off span contains time by adding up the on and off times, and
        /// wraps to page 0 once the pages run out; for example, with pages (1000, 0) and (2000, 0),
        /// time 1500 gives page 1 and time 5000 gives page 0.
        /// </summary>
        public uint[] GetNextMatrix(int time, ref int timeLeft)
        {
            int i = -1;
            int tmpTime = 0;
            bool found = false;
            do
            {
                i++;
                if (i >= NbPages)
                {
                    i = 0;
                    found = true;
                }
                tmpTime += GetPageTimeOn(i);
                if (time <= tmpTime)
                {
                    found = true;
                }
                tmpTime += GetPageTimeOff(i);
                if (time <= tmpTime)
                {
                    found = true;
                }
            } while (!found);
            return GetMatrix(i);
        }
        public int GetPageTimeOn(int page) { return _matrices[page].PageTimeOn; }
        public int GetPageTimeOff(int page) { return _matrices[page].PageTimeOff; }
        /// <summary>
        /// Length of one pass through all pages, on plus off; unlike ComputeSteps, this counts the
        /// off time even when there is only one page.
        /// </summary>
        public int GetScriptTime()
        {
            int time = 0;
            for (int i = 0; i < _matrices.Count; i++)
            {
                time += GetPageTimeOn(i);
                time += GetPageTimeOff(i);
            }
            return time;
        }
        public uint[] DrawForTime(int time)
        {
            if (_matrices.Count <= 0)
                return (uint[])_blackMatrix.DataMatrix.Clone();
            // lastFrameTime holds the start of the page being tested, so a page is drawn at its
            // local time; for example, with pages (on 2000, off 500) and (on 3000, off 0), time
            // 2200 falls in page 0's off time and returns black, while time 2600 draws page 1 at
            // 100.
            int frameTime = 0;
            int lastFrameTime = 0;
            for (int i = 0; i < _matrices.Count; i++)
            {
                frameTime += GetPageTimeOn(i);
                if (time < frameTime)
                {
                    Matrix matrix = _matrices[i];
                    // Draws the page at its local time before the children are painted over it.
                    matrix.DrawForTime(time - lastFrameTime);

                    // subSequence
                    foreach (Sequence subSequence in _subSequences.Where(sub => sub.First == i).Select(sub => sub.Second).ToList())
                    {
                        // Each child of this page is drawn at the same local time and copied onto
                        // the page at its offset, using its own first matrix for width and height.
                        uint[] subMatrix = subSequence.DrawForTime(time - lastFrameTime);
                        matrix.CopyMatrix(
                            subSequence.GetMatrixOffsetX(),
                            subSequence.GetMatrixOffsetY(),
                            subSequence.GetVmsMatrix(0).Width,
                            subSequence.GetVmsMatrix(0).Height,
                            subMatrix, true, 0);
                    }

                    return matrix.DataMatrix;
                }
                int offTime = GetPageTimeOff(i);
                frameTime += offTime;
                // A zero off time never breaks here, and a time exactly at a page's end moves on
                // to the next page rather than showing the one that just ended.
                if (offTime > 0 && time < frameTime)
                {
                    break;
                }
                else if (time == frameTime)
                {
                    if (i == _matrices.Count) i = 0;
                    lastFrameTime = frameTime;
                }
                else
                {
                    lastFrameTime = frameTime;
                }
            }
            return (uint[])_blackMatrix.DataMatrix.Clone();
        }

        /// <summary>
        /// Treats steps as equal by time alone, so merging child steps skips any time that is
        /// already present.
        /// </summary>
        private static readonly FrameStepComparer MyFrameStepComparer = new FrameStepComparer();

        class FrameStepComparer : IEqualityComparer<FrameStep>
        {
            public bool Equals(FrameStep x, FrameStep y)
            {
                return x.Time == y.Time;
            }

            public int GetHashCode(FrameStep obj)
            {
                return obj.Time.GetHashCode();
            }
        }

        public void ComputeSteps(bool withTiming)
        {
            // Builds the steps page by page: time is the page's start, each flash, move and child
            // change inside the on time adds a step, a time that already has a step is skipped,
            // and the list is re-sorted with FrameStep's own ordering after each buffer.
            int time = 0;
            _steps.Clear();
            _totalTime = 0;

            for (int page = 0; page < _matrices.Count; page++)
            {
                Matrix matrix = _matrices[page];
                int onTime = GetPageTimeOn(page);
                int offTime = 0;
                // A single page gets no off time here, so _totalTime equals its on time.
                if (_matrices.Count > 1)
                {
                    offTime = GetPageTimeOff(page);
                }
                // One step template is filled in and cloned for each time added; steps of pages
                // listed in PageDynamicTag are flagged for refresh.
                FrameStep tmpFrame = new FrameStep { Page = page, NeedRefresh = PageDynamicTag.Contains(page) };
                List<FlashBuffer> vecFlash = matrix.VecFlash;
                // A page without flash buffers gets a step at its start even without timing; with
                // timing, a page that has flash buffers gets its start step from the flash loop
                // below.
                if (vecFlash.Count == 0)
                {
                    tmpFrame.Time = time;
                    _steps.Add(tmpFrame.Clone());
                }

                if (withTiming)
                {
                    for (int i = 0; i < vecFlash.Count; i++)
                    {
                        FlashBuffer flashBuffer = vecFlash[i];
                        // Flash durations are multiplied by 100 into timeline units; for example,
                        // FlashOn 5 gives 500.
                        int flashTime = flashBuffer.FlashOn * 100;
                        int offTimeFlash = flashBuffer.FlashOff * 100;
                        int timeStep = 0;

                        //alternating
                        if (flashTime != 0 && offTimeFlash != 0)
                        {
                            // Adds a step at each on/off switch until the page's on time ends,
                            // starting with the phase chosen by FlashOnFirst, and cuts any phase
                            // that would cross the end; for example, on 300, off 200 and page on
                            // 900 give steps at 0, 300, 500 and 800, with the last off phase cut
                            // to 100.
                            while (timeStep < onTime)
                            {
                                if (flashBuffer.FlashOnFirst)
                                {
                                    if (timeStep < onTime)
                                    {
                                        // An existing step at the same time is not duplicated, but
                                        // timeStep still advances by the phase length.
                                        if (_steps.Exists(FindFrameBytime(time + timeStep)) == false)
                                        {
                                            if ((flashTime + timeStep) > onTime)
                                                flashTime = onTime - timeStep;
                                            tmpFrame.Time = time + timeStep;
                                            _steps.Add(tmpFrame.Clone());
                                        }
                                        timeStep += flashTime;
                                    }
                                    if (offTimeFlash > 0 && timeStep < onTime)
                                    {
                                        if (_steps.Exists(FindFrameBytime(time + timeStep)) == false)
                                        {
                                            if ((offTimeFlash + timeStep) > onTime)
                                                offTimeFlash = onTime - timeStep;
                                            tmpFrame.Time = time + timeStep;
                                            _steps.Add(tmpFrame.Clone());
                                        }
                                        timeStep += offTimeFlash;
                                    }
                                }
                                else
                                {
                                    if (offTimeFlash > 0 && timeStep < onTime)
                                    {
                                        if (_steps.Exists(FindFrameBytime(time + timeStep)) == false)
                                        {
                                            if ((offTimeFlash + timeStep) > onTime)
                                                offTimeFlash = onTime - timeStep;
                                            tmpFrame.Time = time + timeStep;
                                            _steps.Add(tmpFrame.Clone());
                                        }
                                        timeStep += offTimeFlash;
                                    }
                                    if (timeStep < onTime)
                                    {
                                        if (_steps.Exists(FindFrameBytime(time + timeStep)) == false)
                                        {
                                            if ((flashTime + timeStep) > onTime)
                                                flashTime = onTime - timeStep;
                                            tmpFrame.Time = time + timeStep;
                                            _steps.Add(tmpFrame.Clone());
                                        }
                                        timeStep += flashTime;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // When either phase is zero the buffer does not alternate, so only a
                            // step at the page start is added.
                            tmpFrame.Time = time + timeStep;
                            _steps.Add(tmpFrame.Clone());
                        }

                        _steps.Sort();
                    }

                    // Moving text adds steps as well: circular text at every Rate×100, other text
                    // once per Move-sized block of travel followed by a Delay pause, repeated
                    // until the on time ends.
                    for (int i = 0; i < matrix.VecMove.Count; i++)
                    {
                        MoveBuffer moveBuff = matrix.VecMove[i];
                        int timeStep = 0;
                        while (timeStep < onTime)
                        {
                            if (moveBuff.Type == MovingTextType.Circular)
                            {
                                // moveTime is reset on every pass, so only the final interval is
                                // cut; for example, Rate 2 and page on 700 give steps at 0, 200,
                                // 400 and 600, with the last interval cut to 100.
                                int moveTime = moveBuff.Rate * 100;
                                if (_steps.Exists(FindFrameBytime(time + timeStep)) == false)
                                {
                                    if ((moveTime + timeStep) > onTime)
                                        moveTime = onTime - timeStep;
                                    tmpFrame.Time = time + timeStep;
                                    _steps.Add(tmpFrame.Clone());
                                }
                                timeStep += moveTime;
                            }
                            else
                            {
                                int nbBlocks;
                                int nbCols;
                                // The travel is the size difference between the buffer and its
                                // matrix, whichever is larger, split into nbBlocks full moves and
                                // nbCols leftover columns; for example, widths 100 and 40 with
                                // Move 7 give 8 blocks and 4 leftover columns.
                                if (moveBuff.Width < moveBuff.Matrix.Width)
                                {
                                    nbBlocks = (moveBuff.Matrix.Width - moveBuff.Width) / moveBuff.Move;
                                    nbCols = (moveBuff.Matrix.Width - moveBuff.Width) % moveBuff.Move;
                                }
                                else
                                {
                                    nbBlocks = (moveBuff.Width - moveBuff.Matrix.Width) / moveBuff.Move;
                                    nbCols = (moveBuff.Width - moveBuff.Matrix.Width) % moveBuff.Move;
                                }
                                int moveTime = moveBuff.Rate * 100;
                                // The loop runs nbBlocks + 1 times, so even zero travel adds one
                                // step.
                                for (int mb = 0; mb <= nbBlocks; mb++)
                                {
                                    if (timeStep < onTime)
                                    {
                                        if (_steps.Exists(FindFrameBytime(time + timeStep)) == false)
                                        {
                                            if ((moveTime + timeStep) > onTime)
                                                moveTime = onTime - timeStep;
                                            tmpFrame.Time = time + timeStep;
                                            _steps.Add(tmpFrame.Clone());
                                        }
                                        timeStep += moveTime;
                                    }
                                }
                                // A partial leftover move is always followed by a Delay step; when
                                // there is no leftover, a Delay step is added only for a positive
                                // Delay.
                                if (nbCols > 0)
                                {
                                    if (timeStep < onTime)
                                    {
                                        moveTime = moveBuff.Delay * 100;
                                        if (_steps.Exists(FindFrameBytime(time + timeStep)) == false)
                                        {
                                            if ((moveTime + timeStep) > onTime)
                                                moveTime = onTime - timeStep;
                                            tmpFrame.Time = time + timeStep;
                                            _steps.Add(tmpFrame.Clone());
                                        }
                                        timeStep += moveTime;
                                    }
                                }
                                else
                                {
                                    if (moveBuff.Delay > 0 && timeStep < onTime)
                                    {
                                        moveTime = moveBuff.Delay * 100;
                                        if (_steps.Exists(FindFrameBytime(time + timeStep)) == false)
                                        {
                                            if ((moveTime + timeStep) > onTime)
                                                moveTime = onTime - timeStep;
                                            tmpFrame.Time = time + timeStep;
                                            _steps.Add(tmpFrame.Clone());
                                        }
                                        timeStep += moveTime;
                                    }
                                }
                            }
                            _steps.Sort();
                        }
                    }

                    // With an off time, a step at the end of the on time gives DrawForTime's blank
                    // off span a step of its own.
                    if (offTime > 0 && _steps.Exists(FindFrameBytime(time + onTime)) == false)
                    {
                        tmpFrame.Time = time + onTime;
                        _steps.Add(tmpFrame.Clone());
                    }

                    // subSequence
                    foreach (Sequence subSequence in _subSequences.Where(sub => sub.First == page).Select(sub => sub.Second).ToList())
                    {
                        // Child steps are shifted by this page's start and relabelled with this
                        // page, then only times not already present are appended and the list is
                        // re-sorted.
                        FrameStep frameStep = tmpFrame;
                        frameStep.Time = time;
                        List<FrameStep> subList = new List<FrameStep>();
                        subList.AddRange(subSequence._steps);
                        foreach (FrameStep subStep in subList)
                        {
                            subStep.Time += frameStep.Time;
                            subStep.Page = page;
                        }

                        var list = subList.Except(_steps, MyFrameStepComparer).ToList();
                        _steps.AddRange(list);
                        _steps.Sort();
                    }
                }
                // The next page starts after this page's on time plus its off time.
                time += (onTime + offTime);
            }
            // _totalTime closes the last step, so GetStepTime can give that step a duration.
            _totalTime = time;
        }

        public int GetNbSteps()
        {
            return _steps.Count;
        }

        /// <summary>
        /// Start time of a step, or 0 for an index past the end.
        /// </summary>
        public int GetStep(int step)
        {
            int retVal = 0;
            if (_steps.Count > step)
                retVal = _steps[step].Time;
            return retVal;
        }

        /// <summary>
        /// A step's duration is the gap to the next step's start, or for the last step the gap to
        /// _totalTime; an index past the end gives 0. For example, steps at 0, 300 and 500 with a
        /// total of 900 give 300, 200 and 400.
        /// </summary>
        public int GetStepTime(int step)
        {
            int retVal = 0; ;
            if (_steps.Count - 1 > step)
                retVal = _steps[step + 1].Time - _steps[step].Time;
            else if (_steps.Count - 1 == step)
                retVal = _totalTime - _steps[step].Time;
            return retVal;
        }

        public int GetPageOfStep(int step)
        {
            // Returns -1 for an index past the end instead of throwing.
            if (step >= _steps.Count) return -1;
            return _steps[step].Page;
        }

        /// <summary>
        /// Index of the first step on the given page in sorted order, or -1 when that page has no
        /// steps.
        /// </summary>
        public int GetFirstStepFromPage(int page)
        {
            int nb = 0;
            foreach (FrameStep frameStep in _steps)
            {
                if (frameStep.Page == page) return nb;
                nb++;
            }
            return -1;
        }

        public bool GetStepNeedRefresh(int step)
        {
            // Returns false for an index past the end instead of throwing.
            if (step >= _steps.Count) return false;
            return _steps[step].NeedRefresh;
        }

        /// <summary>
        /// Records the per-page data found on one page: one dynamic tag entry per Format element,
        /// plus the beacon and conspicuity tags from its special elements. Passing isCurrentPage as
        /// false suppresses every addition except the global beacon branch.
        /// </summary>
        void PreScanExternalElements(MultiPage page, int pageIndex, int pageCount, bool isCurrentPage = true)
        {
            // The count is taken over all lines of the page, and pageIndex is added once per
            // Format element; duplicates are harmless because ComputeSteps only calls Contains.
            for (int elementsIndex = 0; elementsIndex < (from line in page.Lines from element in line.Elements where element.TagType == MultiTagTypes.Format select line).Count(); elementsIndex++)
            {
                if (isCurrentPage) PageDynamicTag.Add(pageIndex);
            }
            
            foreach (MultiTag tag in page.SpecialElements)
            {
                switch (tag.TagType)
                {
                    case MultiTagTypes.BeaconManufacturerString:
                        // With the global beacon option, the tag is copied to every page index
                        // below pageCount that has no beacon yet, so for each page the first
                        // beacon found wins.
                        if (_parameters.SupportedOptions is not null && _parameters.SupportedOptions.Value.HasFlag(MultiParametersOptions.BeaconGlobalOption))
                        {
                            for (int i = 0; i < pageCount; i++)
                            {
                                if (!PageBeacon.ContainsKey(i))
                                    PageBeacon.Add(i, tag as BeaconManufacturerString);
                            }
                        }
                        else
                        {
                            // Otherwise the tag applies to this page only; Dictionary.Add throws
                            // if the page already has a beacon, and the same holds for conspicuity
                            // below.
                            if (isCurrentPage)
                                PageBeacon.Add(pageIndex, tag as BeaconManufacturerString);
                        }
                        break;
                    case MultiTagTypes.ConspicuityManufacturerString:
                        if (isCurrentPage)
                            PageConspicuity.Add(pageIndex, tag as ConspicuityManufacturerString);
                        break;
                }
            }
        }

        /// <summary>
        /// Predicate matching a step at an exact time; the step builders use it so that no two
        /// steps share a time.
        /// </summary>
        static Predicate<FrameStep> FindFrameBytime(int time) =>
            f => f.Time == time;
        #endregion
    }
}

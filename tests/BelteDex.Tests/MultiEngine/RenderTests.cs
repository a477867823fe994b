/*
 * Tests the MULTI sign renderer. The checks cover the built-in font, drawing a parsed page into a
 * pixel Matrix, a Sequence's page timing, the fit check for a message, Arabic letter shaping, and
 * animated GIF output. Sign supplies the parameters and template, and lit pixels are counted by
 * comparing against Sign.Amber. The pixel counts and sizes used below assume a sign 30 columns
 * wide and 7 rows high, drawn in font 1.
 */
using System.IO;
using System.Linq;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Containers;
using BelteDex.JamLogic.MultiEngine;
using BelteDex.JamLogic.MultiEngine.Buffers;
using Sdcb.SimdCodecs.Gif;

namespace BelteDex.Tests.MultiEngine
{
    public class RenderTests
    {
        [Fact]
        public void ShippedFontHasAGlyphForEveryPrintableAsciiCharacter()
        {
            // Font 1 is 7 pixels high, the same as the 30x7 matrix used below, so one line of text
            // fills the sign's height.
            Assert.Equal(7, FontBuffer.GetFont(1).FontHeight);
            // Range(32, 95) covers the codes 32 to 126, from space to tilde.
            Assert.All(Enumerable.Range(32, 95), c => Assert.NotNull(FontBuffer.GetCharacter(1, c)));
        }

        [Theory]
        [InlineData("[jl2]I", 0)]
        [InlineData("[jl4]I", 27)]
        public void DrawMultiLightsTheGlyphOnTheJustifiedSide(string multi, int firstColumn)
        {
            var page = Sign.Parse(multi, out _).Pages[0];
            var matrix = new Matrix(30, 7, Sign.Parameters());
            // The font and justification are passed by ref, so DrawMulti can carry its current
            // settings across calls. These are the start values.
            int font = -1;
            var justification = JustificationLine.Undefined;

            matrix.DrawMulti(page, ref font, ref justification, DmsSignType.VmsFull, DmsColorScheme.Monochrome, false, null);

            var pixels = matrix.StaticLayer.DataMatrix;
            // The data is stored row by row, 30 pixels per row, so i % 30 gives a pixel's column.
            var lit = Enumerable.Range(0, pixels.Length).Where(i => pixels[i] == Sign.Amber).ToArray();
            // The 5x7 "I": a 3-pixel bar at top and bottom joined by a 4-pixel stem.
            Assert.Equal(10, lit.Length);
            Assert.Equal(new[] { firstColumn, firstColumn + 1, firstColumn + 2 }, lit.Select(i => i % 30).Distinct().OrderBy(x => x));
            // The glyph fits inside the matrix, so no overflow is reported.
            Assert.Equal(MatrixDrawingOverflow.None, matrix.TooBig);
        }

        [Fact]
        public void SequenceStepsThroughPagesAndBlanksTheOffTime()
        {
            var sequence = new Sequence(Sign.Parameters(), Sign.Template());

            // "[pt10o5]" gives each page 10 tenths of a second on and 5 off. "A" shows at 0 and
            // blanks at 1000, "B" shows at 1500 and blanks at 2500, so the setting also applies to
            // the second page.
            Assert.Equal(DmsMultiSyntaxError.MultiNoError, sequence.LoadScript("[pt10o5]A[np]B"));
            Assert.Equal(new[] { 0, 1000, 1500, 2500 }, Enumerable.Range(0, sequence.GetNbSteps()).Select(sequence.GetStep));
            // The script lasts 2500 + 500 = 3000 ms, counting the last page's off time.
            Assert.Equal(3000, sequence.GetScriptTime());
            Assert.Equal(14, sequence.DrawForTime(0).Count(p => p == Sign.Amber));   // "A"
            // 1200 falls inside the first page's off time, from 1000 to 1500.
            Assert.Equal(0, sequence.DrawForTime(1200).Count(p => p == Sign.Amber));  // page off time
            Assert.Equal(15, sequence.DrawForTime(1600).Count(p => p == Sign.Amber)); // "B"
        }

        /// <summary>
        /// The cases: text that fits, text too wide for 30 columns, an unknown tag, and a text
        /// rectangle 10 columns wide that is too small for its text.
        /// </summary>
        [Theory]
        [InlineData("HI", true)]
        [InlineData("HELLO WORLD HELLO", false)]
        [InlineData("A[zz]", false)]
        [InlineData("[tr1,1,10,7]HELLO WORLD", false)]
        public void IsMessageFitInDeviceRejectsOverflowAndSyntaxErrors(string multi, bool fits)
        {
            // The Message needs only its Script for this check.
            Assert.Equal(fits, Sequence.IsMessageFitInDevice(Sign.Template(), Sign.Parameters(), new Message { Script = multi }));
        }

        [Theory]
        [InlineData("de-DE", "[f7,3]")] // two-letter German day names
        [InlineData("en-US", "[fo9]X")] // a font the sign does not have
        public void SequenceLoadsDayFieldsAndUnloadedFonts(string language, string multi)
        {
            // Language is set before the Sequence is built, because the Sequence receives the
            // parameters in its constructor.
            var parameters = Sign.Parameters();
            parameters.Language = language;
            var sequence = new Sequence(parameters, Sign.Template());

            // Each script must load with no syntax error, despite the day field and the font the
            // sign does not have.
            Assert.Equal(DmsMultiSyntaxError.MultiNoError, sequence.LoadScript(multi));
        }

        // Arabize returns presentation forms in visual order, last letter first.
        [Theory]
        [InlineData("\u0644\u0627", "\uFEFB")]       // lam alef: one ligature
        [InlineData("\u062F\u0628", "\uFE8F\uFEA9")] // dal beh: dal does not join forward
        [InlineData("\u0626\u0628", "\uFE90\uFE8B")] // yeh with hamza beh: joined
        public void ArabizeShapesByJoiningRules(string input, string shaped)
        {
            // Each input is two Arabic letters.
            Assert.Equal(shaped, International.Arabize(input));
        }

        [Fact]
        public void WritesADecodableAnimatedGifWithBeaconBorder()
        {
            var plain = new Sequence(Sign.Parameters(), Sign.Template());
            // "o0" gives no off time, so the two pages make two frames.
            plain.LoadScript("[pt10o0]A[np]B");
            var stream = new MemoryStream();
            // The 2 scales the image: the 30x7 sign becomes 60x14.
            plain.WriteAnimatedGif(stream, 2);

            var info = GifDecoder.ReadInfo(stream.ToArray());
            // A GIF loop count of 0 means the animation repeats forever.
            Assert.Equal((60, 14, 2, 0), (info.Width, info.Height, info.FrameCount, info.LoopCount));
            var first = GifDecoder.Decode(stream.ToArray()).Rgba.ToArray();
            // The scaled "A" is 14 glyph pixels of 2x2 amber pixels each.
            Assert.Equal(56, Enumerable.Range(0, first.Length / 4).Count(i => first[i * 4] == 0xFF && first[i * 4 + 1] == 0x7E && first[i * 4 + 2] == 0));

            // With a beacon page the frames get a lamp border of 30% of the image height.
            var beacon = new Sequence(Sign.Parameters(), Sign.Template());
            // This script has one beacon page and one text page.
            beacon.LoadScript("[ms31,X1,60][pt10o0]A");
            stream = new MemoryStream();
            beacon.WriteAnimatedGif(stream, 2);
            info = GifDecoder.ReadInfo(stream.ToArray());
            // 30% of 14 is 4.2, which becomes a 4-pixel border on each side: 60 + 8 = 68 and 14 +
            // 8 = 22.
            Assert.Equal((68, 22, 2), (info.Width, info.Height, info.FrameCount));
        }
    }
}

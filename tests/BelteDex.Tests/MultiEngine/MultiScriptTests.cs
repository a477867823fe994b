/*
 * Exercises MultiScript parsing, error positions, round-trip writing, width fitting and
 * AdaptScriptToSign. Every test gets its sign and settings from the Sign helper. Template and
 * Parameters return new objects on each call, so a test that changes one, such as setting
 * SignType, does not affect the others. Parse starts the parse at index 0 and returns the script
 * together with the reported error.
 */
using System.Collections.Generic;
using System.Linq;
using BelteDex.JamLogic.Model;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Containers;
using BelteDex.JamLogic.Model.Templates;
using BelteDex.JamLogic.MultiEngine;
using BelteDex.JamLogic.MultiEngine.Tags;

namespace BelteDex.Tests.MultiEngine
{
    /// <summary>
    /// Builds the sign and parameters the engine tests run on: a 30x7 monochrome amber sign with
    /// font 1 (the shipped 5x7 font).
    /// </summary>
    internal static class Sign
    {
        /// <summary>
        /// Declared as uint so the hex literal fits. Parameters converts it with unchecked because
        /// the value is above int.MaxValue.
        /// </summary>
        public const uint Amber = 0xFFFF7E00;

        /// <summary>
        /// Width sets both Width and CardWidth, so one card spans the whole sign. The name can be
        /// overridden, as the DAK adaptation test does.
        /// </summary>
        public static VmsTemplate Template(int width = 30, string name = "Test", DmsColorScheme scheme = DmsColorScheme.Monochrome) => new VmsTemplate
        {
            Width = width, Height = 7, CardWidth = width, CardHeight = 7, SignType = DmsSignType.VmsFull,
            ColorScheme = scheme, Name = name, AutoFontMappings = "1-2,1-1,1-0"
        };

        /// <summary>
        /// MaxPages = 2 is why a three-page script fails validation. The centred justifications are
        /// the defaults that [jl] and [jp] tags override.
        /// </summary>
        public static MultiParameters Parameters() => new MultiParameters
        {
            Font = 1, PageOnTime = 30, PageOffTime = 0, FlashOn = 5, FlashOff = 5, MaxPages = 2, MaxMultistringLength = 500,
            ForegroundColor = unchecked((int)Amber), BackgroundColor = unchecked((int)0xFF000000),
            JustificationLine = JustificationLine.Center, JustificationPage = JustificationPage.Center
        };

        /// <summary>
        /// The index after parsing is dropped here. Tests that check the stop position call
        /// ParseScript themselves.
        /// </summary>
        public static MultiScript Parse(string multi, out DmsMultiSyntaxError error, bool validate = true, int width = 30)
        {
            var script = new MultiScript(Parameters(), Template(width));
            int index = 0;
            error = script.ParseScript(multi, ref index, true, validate);
            return script;
        }
    }

    public class MultiScriptTests
    {
        [Fact]
        public void ParsesPagesLinesAndTags()
        {
            // The [jl2] tag applies only to the second line. [np] starts the second page.
            var script = Sign.Parse("[pt20o5]AB[nl][jl2]CD[np]EF", out var error);

            Assert.Equal(DmsMultiSyntaxError.NoError, error);
            Assert.Equal(2, script.Pages.Count);
            Assert.Equal(20, script.Pages[0].TimerOn);
            var second = (MultiCharacters)script.Pages[0].Lines[1].Elements.Single();
            Assert.Equal("CD", second.Text);
            // The tag overrides the centred line justification from Parameters.
            Assert.Equal(JustificationLine.Left, second.Justification);
            Assert.Equal("EF", ((MultiCharacters)script.Pages[1].Lines[0].Elements.Single()).Text);
        }

        /// <summary>
        /// Position is where the index stops. For "A[zz]B" it is 2, just past "[". For the page
        /// overflow it is 7, the "n" of the second [np] that would open a third page. Without
        /// validation [cf9] passes and the index reads 0.
        /// </summary>
        [Theory]
        [InlineData("A[zz]B", false, DmsMultiSyntaxError.SyntaxError, 2)]
        [InlineData("[cf9]X", true, DmsMultiSyntaxError.ColorOutOfRange, 1)]
        [InlineData("[fo9]X", true, DmsMultiSyntaxError.InvalidFont, 1)]
        [InlineData("A[np]B[np]C", true, DmsMultiSyntaxError.NumberOfPagesExceeded, 7)]
        [InlineData("[cf9]X", false, DmsMultiSyntaxError.NoError, 0)]
        public void ReportsSyntaxErrorsWithTheirPosition(string multi, bool validate, DmsMultiSyntaxError expected, int position)
        {
            var script = new MultiScript(Sign.Parameters(), Sign.Template());
            int index = 0;

            Assert.Equal(expected, script.ParseScript(multi, ref index, true, validate));
            Assert.Equal(position, index);
        }

        [Fact]
        public void WritesTheParsedScriptBackUnchanged()
        {
            // Covers page timing, page and line justification, font, spacing, foreground colour,
            // flashing and the "[[" escape in one round trip.
            const string multi = "[pt20o5][jp3][jl2][fo1][sc2]AB[nl][/sc]CD[np][jp3][cf1]E[flt5o5]F[/fl][nl][[G]]";

            Assert.Equal(multi, Sign.Parse(multi, out _).ToString());
        }

        [Fact]
        public void AutoFontAndWordSpacingFitTheSignWidth()
        {
            // Five 4-pixel glyphs: spacing 2 needs 28 columns, spacing 1 needs 24.
            Assert.Equal("[fo1][sc1]ABCDE", Sign.Parse("[ms31,A]ABCDE", out _, width: 26).PerformAutoFont(false, true, 26).ToString());
            // At width 28 spacing 2 fits exactly: 5*4 + 4*2 = 28. At width 26 it does not, so sc1
            // (24 columns) is chosen.
            Assert.Equal("[fo1][sc2]ABCDE", Sign.Parse("[ms31,A]ABCDE", out _, width: 28).PerformAutoFont(false, true, 28).ToString());
            // Word spacing replaces each space by a gap of that many pixels.
            Assert.Equal("A[sc1]B[/sc][sc1]C", Sign.Parse("[ms31,W1]A B C", out _).PerformWordSpacing(false, true, 30).ToString());
        }

        [Fact]
        public void AdaptScriptToSignRenumbersGraphicsOfDakSignsWithoutModules()
        {
            var original = new Message { Script = "[g5]A[np][g7]B" };
            original.Graphics.Add(new Graphic { Number = 5, Width = 2, Height = 2 });
            original.Graphics.Add(new Graphic { Number = 7, Width = 2, Height = 2 });

            // The null final argument is passed as shown. For a template named this way the
            // graphics are renumbered 1 and 2 in the order they are used.
            var adapted = MultiScript.AdaptScriptToSign(original, Sign.Template(name: "DAK36x90"), Sign.Parameters(), null);

            Assert.Equal("[g1]A[np][g2]B", adapted.Script);
            Assert.Equal(new[] { 1, 2 }, adapted.Graphics.Select(g => g.Number));
            // The input message keeps its script and graphic numbers, so the adapted message is a
            // separate object.
            Assert.Equal("[g5]A[np][g7]B", original.Script);
            Assert.Equal(new[] { 5, 7 }, original.Graphics.Select(g => g.Number));
        }

        [Fact]
        public void AdaptScriptToSignExtendsZeroSizedRectanglesToTheSignEdge()
        {
            // A zero size stretches the rectangle to the sign edge. From x=5 on a 30-wide sign
            // that is 30-5+1 = 26 columns. From y=2 on 7 rows it is 6 rows. The text rectangle at
            // 1,1 becomes 30x7.
            var adapted = MultiScript.AdaptScriptToSign(new Message { Script = "[cr5,2,0,0,1][tr1,1,0,0]AB" }, Sign.Template(), Sign.Parameters(), null);

            Assert.Equal("[cr5,2,26,6,1][tr1,1,30,7]AB", adapted.Script);
        }

        [Fact]
        public void AdaptScriptToSignTimesMovingTextByThePageOnTimeInTenths()
        {
            var template = Sign.Template();
            // Template returns a fresh object, so this change stays local to the test.
            template.SignType = DmsSignType.ISign;

            var adapted = MultiScript.AdaptScriptToSign(new Message { Script = "[pt20o0][mvl0l30,1,2,AB]" }, template, Sign.Parameters(), null);

            // The expected output also gains a [jp3] tag and new timing fields on the moving text.
            Assert.Equal("[pt20o0][jp3][mvl10l30,4,2,AB]", adapted.Script);
        }
    }
}

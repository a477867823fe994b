/*
 * Drives MultiScriptEditor through chained caret and edit calls and checks the text it builds in
 * MultiString. The tests cover tags, lines and pages, the length limit, times stored in tenths,
 * and the palette chosen by the colour scheme.
 */
using System.Collections.Generic;
using BelteDex.JamLogic.Model;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.MultiEngine;

namespace BelteDex.Tests.MultiEngine
{
    public class MultiScriptEditorTests
    {
        [Fact]
        public void EditsTextTagsLinesAndPagesAtTheCaret()
        {
            var editor = new MultiScriptEditor(Sign.Parameters(), Sign.Template(), new List<Module>(), "ABC");
            var changed = new List<string>();
            editor.PropertyChanged += (_, e) => changed.Add(e.PropertyName);

            // A tag inserted mid-word splits the text around it.
            editor.SetCarretPos(0, 0, 1).AddFormat(1);
            Assert.Equal("A[f1,5]BC", editor.MultiString);
            // The caret stays after each insert, so X follows the tag and [nl] follows X.
            editor.AddChar('X');
            Assert.Equal("A[f1,5]XBC", editor.MultiString);
            editor.AddLine();
            Assert.Equal("A[f1,5]X[nl]BC", editor.MultiString);
            // End moves to the end of the text. AddPage writes [np], and PageIndex becomes 1.
            editor.End().AddPage().AddChar('Z');
            Assert.Equal("A[f1,5]X[nl]BC[np]Z", editor.MultiString);
            Assert.Equal(1, editor.PageIndex);
            // Backspace removes only the Z and keeps [np].
            editor.Backspace();
            Assert.Equal("A[f1,5]X[nl]BC[np]", editor.MultiString);
            editor.SetCarretPos(0, 0, 0).Delete();
            Assert.Equal("[f1,5]X[nl]BC[np]", editor.MultiString);

            Assert.Contains("MultiString", changed);
            Assert.Contains("LineIndex", changed);
        }

        [Fact]
        public void AnEditPastTheMaximumLengthIsUndoneInTheScriptAndItsText()
        {
            var parameters = Sign.Parameters();
            parameters.MaxMultistringLength = 3;
            var editor = new MultiScriptEditor(parameters, Sign.Template(), new List<Module>(), "AB");

            // With a limit of 3, C fits but D would give ABCD, so D is undone in both MultiString
            // and MultiScript.
            editor.End().AddChar('C').AddChar('D');
            Assert.Equal("ABC", editor.MultiString);
            Assert.Equal("ABC", editor.MultiScript.ToString());

            // A first load that is already too long falls back to an empty message.
            var tooLong = new MultiScriptEditor(parameters, Sign.Template(), new List<Module>(), "ABCD");
            Assert.Equal("", tooLong.MultiString);
        }

        [Fact]
        public void StoresPageAndFlashTimesInWholeTenths()
        {
            var editor = new MultiScriptEditor(Sign.Parameters(), Sign.Template(), new List<Module>(), "AB");

            // 0.3 and 0.7 give [pt3o7]. The flash time of 0.6 is used for both on and off.
            editor.SetTimeOn(0.3).SetTimeOff(0.7).SetFlashTime(0.6);

            Assert.Equal("[pt3o7][flt6o6]AB[/fl]", editor.MultiString);
        }

        [Fact]
        public void PalettesFollowTheSignColourScheme()
        {
            var monochrome = new MultiScriptEditor(Sign.Parameters(), Sign.Template(), new List<Module>());
            // The default template gives opaque black and amber.
            Assert.Equal(new[] { 0xFF000000u, Sign.Amber }, monochrome.ColorPalette.Colors.Select(c => c.ColorValue));

            var classic = new MultiScriptEditor(Sign.Parameters(), Sign.Template(scheme: DmsColorScheme.Classic), new List<Module>());
            Assert.Same(ColorPalette.ClassicColors, classic.ColorPalette);
            Assert.True(ColorPalette.ClassicColors.IsValidColor(0xFFFFA500));
            Assert.False(ColorPalette.ClassicColors.IsValidColor(0xFF123456));
            // Classic accepts 0 and 0xFFFFA500 but refuses 0xFF123456.
            Assert.True(ColorPalette.ClassicColors.IsValidColor(0));
            // Configurable RGB takes any opaque colour, and only opaque ones.
            Assert.True(ColorPalette.MutcdColors.IsValidColor(0xFF123456));
            Assert.False(ColorPalette.MutcdColors.IsValidColor(0x80123456));
        }
    }
}

/*
 * Holds the content elements of one line and writes them in order. Format threads the shared
 * attribute state through every element, so an attribute that repeats is written only once within
 * the line. When a page calls Format, this holds across lines as well.
 */
using System.Collections.Generic;
using System.Text;
using BelteDex.JamLogic.MultiEngine.Constants;
using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.MultiEngine.Tags
{
	public class MultiLine
	{
		public MultiLine()
		{
			JustificationTmp = JustificationLine.Undefined;
			FontTmp = -1;
			LineSpacing = -1;
			Elements = new List<MultiContent>();
		}

		public JustificationLine JustificationTmp { get; set; }
		public int FontTmp { get; set; }
		/// <summary>
		/// MultiPage reads LineSpacing and writes it in the nl tag placed before this line, and -1
		/// gives a bare "[nl]".
		/// </summary>
		public int LineSpacing { get; set; }
		public List<MultiContent> Elements { get; private set; }

		public void Format(StringBuilder sb, DmsColorScheme colorScheme, bool useHexCharTag, ref uint monochromeColorOn, ref uint monochromeColorOff, ref JustificationLine oldJustificationLine, ref int oldFont, ref int oldCharSpacing, ref uint oldBackground, ref uint oldForeground)
		{
			foreach (var element in Elements)
			{
				element.Format(sb, colorScheme, useHexCharTag, ref monochromeColorOn, ref monochromeColorOff, ref oldJustificationLine, ref oldFont, ref oldCharSpacing, ref oldBackground, ref oldForeground);
			}
		}

		public string ToString(DmsColorScheme colorScheme, bool useHexCharTag, ref uint monochromeColorOn, ref uint monochromeColorOff)
		{
			var sb = new StringBuilder();
			// These start values match MultiContent's constructor defaults, so elements still at
			// their defaults write no attribute tags.
			var oldJustificationLIne = JustificationLine.Undefined;
			var oldFont = -1;
			var oldCharSpacing = -1;
			uint oldBackground = 0;
			uint oldForeground = 0;
			Format(sb, colorScheme, useHexCharTag, ref monochromeColorOn, ref monochromeColorOff, ref oldJustificationLIne, ref oldFont, ref oldCharSpacing, ref oldBackground, ref oldForeground);
			return sb.ToString();
		}
	}
}

/*
 * Models one page made of page attributes, special tags, lines and nested text rectangles. Format
 * writes the page background, timers and justification when they differ from the caller's state,
 * then the special elements, then each line. Every line except the first is preceded by a newline
 * tag, and each text rectangle follows with its own tr tag and a recursive call. The same ref
 * state flows through the lines and rectangles, so attributes unchanged from earlier content are
 * not repeated. ToString seeds that state with defaults for a standalone page.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using BelteDex.JamLogic.MultiEngine.Constants;
using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.MultiEngine.Tags
{
	public class MultiPage
	{
		public MultiPage()
		{
			ColorBackground = 0x00000000;
			Justification = JustificationPage.Undefined;
			// -1 means the timer is unset, so that value is left out of the pt tag.
			TimerOff = -1;
			TimerOn = -1;
			Lines = new List<MultiLine>();
			SpecialElements = new List<MultiTag>();
			TextRectangles = new List<MultiScript>();
		}

		public uint ColorBackground { get; set; }
		public JustificationPage Justification { get; set; }
		public int TimerOff { get; set; }
		public int TimerOn { get; set; }
		public List<MultiLine> Lines { get; private set; }
		public List<MultiTag> SpecialElements { get; private set; }
		public List<MultiScript> TextRectangles { get; private set; }

		public string ToString(DmsColorScheme colorScheme, bool useHexCharTag, ref uint monochromeColorOn, ref uint monochromeColorOff)
		{
			var oldFont = -1;
			var oldCharSpacing = -1;
			uint oldForeground = 0;
			uint oldBackground = 0;
			uint oldPageBackground = 0;
			var oldJustificationLine = JustificationLine.Undefined;
			var oldJustificationPage = JustificationPage.Undefined;
			var oldTimerOn = -1;
			var oldTimerOff = -1;
			var sb = new StringBuilder();
			Format(sb, colorScheme, useHexCharTag, ref monochromeColorOn, ref monochromeColorOff, ref oldJustificationLine, ref oldJustificationPage, ref oldFont, ref oldCharSpacing, ref oldForeground, ref oldBackground, ref oldPageBackground, ref oldTimerOn, ref oldTimerOff);
			return sb.ToString();
		}

		public void Format(StringBuilder sb, DmsColorScheme colorScheme, bool useHexCharTag, ref uint monochromeColorOn, ref uint monochromeColorOff, ref JustificationLine oldJustificationLine, ref JustificationPage oldJustificationPage, ref int oldFont, ref int oldCharSpacing, ref uint oldBackground, ref uint oldPageBackground, ref uint oldForeground, ref int oldTimerOn, ref int oldTimerOff)
		{
			// The page background uses the same per-scheme encoding as content colors, and zero
			// writes "[pb]".
			if (ColorBackground != oldPageBackground)
			{
				oldPageBackground = ColorBackground;
				if (ColorBackground != 0)
				{
					switch (colorScheme)
					{
						case DmsColorScheme.Unknown:
						case DmsColorScheme.Pixel:
							sb.AppendFormat("[pb{0},{1},{2}]", ((ColorBackground >> 16) & 0xFF), ((ColorBackground >> 8) & 0xFF), ((ColorBackground >> 0) & 0xFF));
							break;
						case DmsColorScheme.MultiColorClassic:
							bool foundColor = false;
							for (var i = 0; i < MultiScript.ColorClassicTable.Length; i++)
							{
								if (MultiScript.ColorClassicTable[i] == ColorBackground)
								{
									sb.AppendFormat("[pb{0}]", i);
									foundColor = true;
									break;
								}
							}
							if (!foundColor)
							{
								sb.Append("[pb]");
							}
							break;
						case DmsColorScheme.MonochromeBW:
							sb.AppendFormat("[pb{0}]", (ColorBackground == monochromeColorOn) ? 1 : 0);
							break;
						case DmsColorScheme.MonochromeAmber:
							sb.AppendFormat("[pb{0}]", ColorBackground & 0x000000FF);
							break;
						default:
							break;
					}
				}
				else
				{
					sb.Append("[pb]");
				}
			}
			if ((TimerOn != oldTimerOn) || (TimerOff != oldTimerOff))
			{
				oldTimerOn = TimerOn;
				oldTimerOff = TimerOff;
				// TimerOn 5 with TimerOff -1 gives "[pt5o]", -1 with 3 gives "[pto3]", and both
				// set gives "[pt5o3]". Changing back to both unset writes "[pto]".
				if ((TimerOn != -1) || (TimerOff != -1))
				{
					if ((TimerOn == -1) && (TimerOff != -1))
					{
						sb.AppendFormat("[pto{0}]", TimerOff);
					}
					else if ((TimerOn != -1) && (TimerOff == -1))
					{
						sb.AppendFormat("[pt{0}o]", TimerOn);
					}
					else
					{
						sb.AppendFormat("[pt{0}o{1}]", TimerOn, TimerOff);
					}
				}
				else
				{
					sb.Append("[pto]");
				}
			}


			if (Justification != oldJustificationPage)
			{
				if (Justification != JustificationPage.Undefined)
				{
					sb.AppendFormat("[jp{0}]", (int)Justification);
				}
				else
				{
					sb.Append("[jp]");
				}
			}

			// Special tags are written before the lines and do not touch the attribute state.
			foreach (var special in SpecialElements)
			{
				special.Format(sb, colorScheme, useHexCharTag, ref monochromeColorOn, ref monochromeColorOff);
			}

			foreach (var line in Lines)
			{
				// Newline tags separate lines rather than end them, so the first line gets none,
				// and LineSpacing -1 writes a bare "[nl]".
				if (line != Lines[0])
				{
					if (line.LineSpacing != -1)
					{
						sb.AppendFormat("[nl{0}]", line.LineSpacing);
					}
					else
					{
						sb.Append("[nl]");
					}
				}
				// The attribute state is not reset between lines, so a font set on line one is not
				// written again on line two.
				line.Format(sb, colorScheme, useHexCharTag, ref monochromeColorOn, ref monochromeColorOff, ref oldJustificationLine, ref oldFont, ref oldCharSpacing, ref oldBackground, ref oldForeground);
			}

			foreach (var textRectangle in TextRectangles)
			{
				// The rectangle's position is written shifted by one, so a stored X 0, Y 0 appears
				// as 1,1.
				sb.Append($"[tr{textRectangle.X + 1},{textRectangle.Y + 1},{textRectangle.Width},{textRectangle.Height}]");
				// The rectangle continues with the page's state, so its content writes only the
				// attributes that differ from what came before.
				textRectangle.Format(sb, colorScheme, useHexCharTag, ref monochromeColorOn, ref monochromeColorOff, ref oldJustificationLine, ref oldJustificationPage, ref oldFont, ref oldCharSpacing, ref oldBackground, ref oldPageBackground, ref oldForeground, ref oldTimerOn, ref oldTimerOff);
			}
		}
	}
}

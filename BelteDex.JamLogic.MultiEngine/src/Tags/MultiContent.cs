/*
 * Base class for content elements that carry text attributes. Format compares each attribute with
 * the last value written, which is held in ref parameters that the caller shares across a line or
 * page. It writes a tag only when a value changes, and updates that shared state. It then wraps
 * the subclass's FormatContent output in flash tags when flashing is set. Callers seed the state
 * with the constructor's defaults, so attributes left at their defaults write nothing.
 */
using System.Text;
using BelteDex.JamLogic.MultiEngine.Constants;
using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.MultiEngine.Tags
{
	public abstract class MultiContent : MultiTag
	{
		protected MultiContent(MultiTagTypes tagType) : base(tagType)
		{
			Justification = JustificationLine.Undefined;
			FlashOnFirst = true;
			FlashOff = 0;
			FlashOn = 0;
			// -1 means no font is chosen, and Format writes the reset tag "[fo]" when an element
			// switches back to it.
			Font = -1;
			Spacing = -1;
			Foreground = 0x00000000;
			Background = 0x00000000;
		}

		public JustificationLine Justification { get; set; }
		public bool FlashOnFirst { get; set; }
		public int FlashOff { get; set; }
		public int FlashOn { get; set; }
		public int Font { get; set; }
		public int Spacing { get; set; }
		public uint Foreground { get; set; }
		public uint Background { get; set; }

		/// <summary>
		/// The attribute state is passed by ref so the next element sees what this one wrote. For
		/// example, two adjacent elements with Font 2 write "[fo2]" only once.
		/// </summary>
		public void Format(StringBuilder sb, DmsColorScheme colorScheme, bool useHexCharTag, ref uint monochromeColorOn, ref uint monochromeColorOff, ref JustificationLine oldJustificationLine, ref int oldFont, ref int oldCharSpacing, ref uint oldBackground, ref uint oldForeground)
		{
			if (Justification != oldJustificationLine)
			{
				oldJustificationLine = Justification;
				if (Justification != JustificationLine.Undefined)
				{
					sb.AppendFormat("[jl{0}]", (int)Justification);
				}
				else
				{
					sb.Append("[jl]");
				}
			}
			if (Font != oldFont)
			{
				oldFont = Font;
				if (Font != -1)
				{
					sb.AppendFormat("[fo{0}]", Font);
				}
				else
				{
					sb.Append("[fo]");
				}
			}
			if (Spacing != oldCharSpacing)
			{
				oldCharSpacing = Spacing;
				if (Spacing != -1)
				{
					sb.AppendFormat("[sc{0}]", Spacing);
				}
				else
				{
					sb.Append("[/sc]");
				}
			}
			if (Background != oldBackground)
			{
				oldBackground = Background;
				// A zero background resets with "[cb]". Any other value is written as its classic
				// table index, or as a bare "[cb]" if the table does not list it.
				if (Background != 0x00000000)
				{
					bool foundColor = false;
					for (var i = 0; i < MultiScript.ColorClassicTable.Length; i++)
					{
						if (MultiScript.ColorClassicTable[i] == Background)
						{
							sb.AppendFormat("[cb{0}]", i);
							foundColor = true;
							break;
						}
					}
					if (!foundColor)
					{
						sb.Append("[cb]");
					}

				}
				else
				{
					sb.Append("[cb]");
				}
			}
			if (Foreground != oldForeground)
			{
				oldForeground = Foreground;
				if (Foreground != 0x00000000)
				{
					// Foreground is encoded by scheme: RGB bytes for Pixel or Unknown, a table
					// index for classic, 1 or 0 against the on color for black-and-white, and the
					// low byte for amber.
					switch (colorScheme)
					{
						case DmsColorScheme.Unknown:
						case DmsColorScheme.Pixel:
							sb.AppendFormat("[cf{0},{1},{2}]", ((Foreground >> 16) & 0xFF), ((Foreground >> 8) & 0xFF), ((Foreground >> 0) & 0xFF));
							break;
						case DmsColorScheme.MultiColorClassic:
							bool foundColor = false;
							for (var i = 0; i < MultiScript.ColorClassicTable.Length; i++)
							{
								if (MultiScript.ColorClassicTable[i] == Foreground)
								{
									sb.AppendFormat("[cf{0}]", i);
									foundColor = true;
									break;
								}
							}
							if (!foundColor)
							{
								sb.Append("[cf]");
							}
							break;
						case DmsColorScheme.MonochromeBW:
							sb.AppendFormat("[cf{0}]", (Foreground == monochromeColorOn) ? 1 : 0);
							break;
						case DmsColorScheme.MonochromeAmber:
							sb.AppendFormat("[cf{0}]", Foreground & 0x000000FF);
							break;
						default:
							break;
					}
				}
				else
				{
					sb.Append("[cf]");
				}
			}
			// Flashing applies when either time is non-zero, and -1 leaves that time out. With
			// on-first order, FlashOn 5 and FlashOff -1 give "[flt5o]", while both set to -1 give
			// "[fl]".
			if ((FlashOn != 0) || (FlashOff != 0))
			{
				if (FlashOnFirst)
				{
					if ((FlashOn != -1) && (FlashOff == -1))
					{
						sb.AppendFormat("[flt{0}o]", FlashOn);
					}
					else if ((FlashOn == -1) && (FlashOff != -1))
					{
						sb.AppendFormat("[flto{0}]", FlashOff);
					}
					else if ((FlashOn != -1) && (FlashOff != -1))
					{
						sb.AppendFormat("[flt{0}o{1}]", FlashOn, FlashOff);
					}
					else
					{
						sb.Append("[fl]");
					}
				}
				else
				{
					// Off-first order puts the off time before the t, so FlashOff 3 and FlashOn 5
					// give "[flo3t5]".
					if ((FlashOn != -1) && (FlashOff == -1))
					{
						sb.AppendFormat("[flot{0}]", FlashOn);
					}
					else if ((FlashOn == -1) && (FlashOff != -1))
					{
						sb.AppendFormat("[flo{0}t]", FlashOff);
					}
					else if ((FlashOn != -1) && (FlashOff != -1))
					{
						sb.AppendFormat("[flo{0}t{1}]", FlashOff, FlashOn);
					}
					else
					{
						sb.Append("[fl]");
					}
				}
			}

			FormatContent(sb, colorScheme, useHexCharTag);

			// The same condition closes the flash section after the content, so the opening and
			// closing flash tags stay paired.
			if ((FlashOn != 0) || (FlashOff != 0))
			{
				sb.Append("[/fl]");
			}
		}

		public abstract void FormatContent(StringBuilder sb, DmsColorScheme colorScheme, bool useHexCharTag);
	}
}

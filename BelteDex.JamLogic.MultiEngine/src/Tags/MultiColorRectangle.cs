/*
 * Writes a filled rectangle as a cr tag. Position and size come first, then the Background color,
 * encoded according to the sign's color scheme. The defaults give a 1×1 rectangle at 1,1.
 */
using System.Text;
using BelteDex.JamLogic.MultiEngine.Constants;
using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.MultiEngine.Tags
{
	public class MultiColorRectangle : MultiTag
	{
		public MultiColorRectangle() : base(MultiTagTypes.ColorRectangle)
		{
			X = 1;
			Y = 1;
			W = 1;
			H = 1;
			Foreground = 0x00000000;
			Background = 0x00000000;
		}

		public int X { get; set; }
		public int Y { get; set; }
		public int W { get; set; }
		public int H { get; set; }
		public uint Foreground { get; set; }
		public uint Background { get; set; }

		public override void Format(StringBuilder sb, DmsColorScheme colorScheme, bool useHexCharTag, ref uint monochromeColorOn, ref uint monochromeColorOff)
		{
			sb.AppendFormat("[cr{0},{1},{2},{3},", X, Y, W, H);
			switch (colorScheme)
			{
				case DmsColorScheme.Unknown:
				case DmsColorScheme.Pixel:
					// Pixel and Unknown schemes write the red, green and blue bytes of a 0xRRGGBB
					// value, so 0x00FF8000 gives "255,128,0]".
					sb.AppendFormat("{0},{1},{2}]", ((Background >> 16) & 0xFF), ((Background >> 8) & 0xFF), ((Background >> 0) & 0xFF));
					break;
				case DmsColorScheme.MultiColorClassic:
					{
						bool foundColor = false;
						// The classic scheme writes the index of the first exact table match. A
						// color with no match closes the tag without a color value.
						for (var i = 0; i < MultiScript.ColorClassicTable.Length; i++)
						{
							if (MultiScript.ColorClassicTable[i] == Background)
							{
								sb.AppendFormat("{0}]", i);
								foundColor = true;
								break;
							}
						}
						if (!foundColor)
						{
							sb.Append("]");
						}
					}
					break;
				case DmsColorScheme.MonochromeBW:
					// Black-and-white writes 1 only when Background equals the caller's on color,
					// and 0 otherwise.
					sb.AppendFormat("{0}]", (Background == monochromeColorOn) ? 1 : 0);
					break;
				case DmsColorScheme.MonochromeAmber:
					sb.AppendFormat("{0}]", Background & 0x000000FF);
					break;
				default:
					break;
			}

		}
	}
}

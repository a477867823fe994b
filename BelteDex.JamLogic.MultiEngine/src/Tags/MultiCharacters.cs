/*
 * Writes the Text of a plain-text element one character at a time, after MultiContent has written
 * any attribute tags.
 */
using System.Text;
using BelteDex.JamLogic.MultiEngine.Constants;
using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.MultiEngine.Tags
{
	public class MultiCharacters : MultiContent
	{
		public MultiCharacters() : base(MultiTagTypes.Characters)
		{
			Text = "";
			NbWordSpacing = 0;
			WordSpacingWidth = 0;
		}

		public string Text { get; set; }
		public int NbWordSpacing { get; set; }
		public int WordSpacingWidth { get; set; }

		public override void FormatContent(StringBuilder sb, DmsColorScheme colorScheme, bool useHexCharTag)
		{
			foreach (var c in Text)
			{
				// Characters above 127 become hex tags only when useHexCharTag is set, so 'é'
				// (0xE9) is written as "[hcE9]". Otherwise they are written unchanged.
				if (c > 127 && useHexCharTag)
				{
					sb.AppendFormat("[hc{0:X}]", (int)c);
				}
				else
				{
					// Brackets are doubled so they are not read as tag delimiters, so "a[b" is
					// written as "a[[b".
					if ((c == '[') || (c == ']'))
					{
						sb.Append(c);
					}
					sb.Append(c);
				}
			}
		}

	}
}

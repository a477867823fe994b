/*
 * Writes an f tag as the element's content. When Y is zero or negative only X is written, as in
 * "[f3]", and when Y is positive both are written, as in "[f3,2]".
 */
using System.Text;
using BelteDex.JamLogic.MultiEngine.Constants;
using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.MultiEngine.Tags
{
	public class MultiFormat : MultiContent
	{
		public MultiFormat() : base(MultiTagTypes.Format)
		{
			X = 0;
			Y = 0;
		}

		public int X { get; set; }
		public int Y { get; set; }

		public override void FormatContent(StringBuilder sb, DmsColorScheme colorScheme, bool useHexCharTag)
		{
			if (Y > 0)
			{
				sb.AppendFormat("[f{0},{1}]", X, Y);
			}
			else
			{
				sb.AppendFormat("[f{0}]", X);
			}
		}
	}
}

/*
 * Writes an xy tag holding X and Y as the element's content, after any attribute tags, so X 5 and
 * Y 8 give "[xy,5,8]".
 */
using System.Text;
using BelteDex.JamLogic.MultiEngine.Constants;
using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.MultiEngine.Tags
{
	public class MultiXy : MultiContent
	{
		public MultiXy() : base(MultiTagTypes.Xy)
		{
			X = 0;
			Y = 0;
		}

		public int X { get; set; }
		public int Y { get; set; }

		public override void FormatContent(StringBuilder sb, DmsColorScheme colorScheme, bool useHexCharTag)
		{
			sb.AppendFormat("[xy,{0},{1}]", X, Y);
		}
	}
}

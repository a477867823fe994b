/*
 * Writes a graphic placement as a g tag. The position is written only when it differs from the
 * default 1,1, so graphic 4 at 1,1 gives "[g4]" and at 10,2 gives "[g4,10,2]".
 */
using System.Text;
using BelteDex.JamLogic.MultiEngine.Constants;
using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.MultiEngine.Tags
{
	public class MultiGraphic : MultiTag
	{
		public MultiGraphic() : base(MultiTagTypes.Graphic)
		{
			Number = 0;
			X = 1;
			Y = 1;
		}

		public int Number { get; set; }
		public int X { get; set; }
		public int Y { get; set; }


		public override void Format(StringBuilder sb, DmsColorScheme colorScheme, bool useHexCharTag, ref uint monochromeColorOn, ref uint monochromeColorOff)
		{
			if ((X != 1) || (Y != 1))
			{
				sb.AppendFormat("[g{0},{1},{2}]", Number, X, Y);
			}
			else
			{
				sb.AppendFormat("[g{0}]", Number);
			}
		}
	}
}

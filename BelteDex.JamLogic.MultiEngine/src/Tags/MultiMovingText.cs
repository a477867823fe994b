/*
 * Writes moving text as the element's content, choosing the linear or the circular form according
 * to Type.
 */
using System;
using System.Text;
using BelteDex.JamLogic.MultiEngine.Constants;
using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.MultiEngine.Tags
{
	public class MultiMovingText : MultiContent
	{
		public MultiMovingText() : base(MultiTagTypes.MovingText)
		{
			Text = "";
			Direction = MovingTextDirection.Right;
			Move = 0;
			Rate = 0;
			Type = MovingTextType.Linear;
			Width = 0;
			Delay = 0;
		}

		public string Text { get; set; }
		public MovingTextDirection Direction { get; set; }
		public int Move { get; set; }
		public int Rate { get; set; }
		public MovingTextType Type { get; set; }
		public int Width { get; set; }
		public int Delay { get; set; }

		public override void FormatContent(StringBuilder sb, DmsColorScheme colorScheme, bool useHexCharTag)
		{
			if (Type == MovingTextType.Linear)
			{
				// The linear form writes the delay before the direction letter. Delay 2, Left,
				// width 100, move 1, rate 3 and text "HI" give "[mvl2l100,1,3,HI]".
				sb.AppendFormat("[mvl{0}{1}{2},{3},{4},{5}]", Delay, (Direction == MovingTextDirection.Left) ? 'l' : 'r', Width, Move, Rate, Text);
			}
			else
			{
				// The circular form leaves out Delay, and any direction other than Left is written
				// as r.
				sb.AppendFormat("[mvc{0}{1},{2},{3},{4}]", (Direction == MovingTextDirection.Left) ? 'l' : 'r', Width, Move, Rate, Text);
			}
		}
	}
}

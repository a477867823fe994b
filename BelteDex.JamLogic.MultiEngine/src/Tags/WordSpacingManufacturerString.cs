/*
 * A manufacturer tag for word spacing. Format always writes [ms<Id>,W<Spacing>], whatever the
 * output mode, and the defaults give "[ms31,W-1]".
 */
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.MultiEngine.Constants;

namespace BelteDex.JamLogic.MultiEngine.Tags
{
	public class WordSpacingManufacturerString : MultiManufacturerString
	{
		public int Spacing { get; set; }

		public WordSpacingManufacturerString()
			: base(MultiTagTypes.WordSpacingManufacturerString)
		{
			Id = 31;
			Spacing = -1;
		}

		public override void Format(System.Text.StringBuilder sb, DmsColorScheme colorScheme, bool useHexCharTag, ref uint monochromeColorOn, ref uint monochromeColorOff)
		{
			sb.AppendFormat("[ms{0},W{1}]", Id, Spacing);
		}
	}
}

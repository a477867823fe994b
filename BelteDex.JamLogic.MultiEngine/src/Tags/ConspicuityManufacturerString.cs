/*
 * Writes conspicuity settings as a manufacturer-specific tag, with the combined flags written as a
 * single int after a C. A flags value of 5 gives "[ms31,C5]". The base String property is not
 * written.
 */
using System.Text;
using BelteDex.JamLogic.MultiEngine.Constants;
using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.MultiEngine.Tags
{
	public class ConspicuityManufacturerString : MultiManufacturerString
	{
		public ConspicuityManufacturerString() : base(MultiTagTypes.ConspicuityManufacturerString)
		{
			Id = 31;
			Conspicuity = ConspicuityFlags.None;
		}

		public ConspicuityFlags Conspicuity { get; set; }

		public override void Format(StringBuilder sb, DmsColorScheme colorScheme, bool useHexCharTag, ref uint monochromeColorOn, ref uint monochromeColorOff)
		{
			sb.AppendFormat("[ms{0},C{1}]", Id, (int)Conspicuity);
		}
	}
}

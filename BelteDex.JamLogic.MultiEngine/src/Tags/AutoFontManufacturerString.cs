/*
 * Writes a fixed manufacturer-specific tag that holds only the Id and an A marker, so the default
 * Id gives "[ms31,A]". The inherited String property is not written.
 */
using System.Text;
using BelteDex.JamLogic.MultiEngine.Constants;
using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.MultiEngine.Tags
{
	public class AutoFontManufacturerString : MultiManufacturerString
	{
		public AutoFontManufacturerString() : base(MultiTagTypes.AutoFontManufacturerString)
		{
			Id = 31;
		}

		public override void Format(StringBuilder sb, DmsColorScheme colorScheme, bool useHexCharTag, ref uint monochromeColorOn, ref uint monochromeColorOff)
		{
			sb.AppendFormat("[ms{0},A]", Id);
		}
	}
}

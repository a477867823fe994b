/*
 * Writes a manufacturer-specific tag that carries the Md5 text after a G marker, as
 * "[ms{Id},G,{Md5}]". The text is written unchanged, so an empty Md5 gives "[ms31,G,]".
 */
using System.Text;
using BelteDex.JamLogic.MultiEngine.Constants;
using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.MultiEngine.Tags
{
	public class AnimationManufacturerString : MultiManufacturerString
	{
		public AnimationManufacturerString() : base(MultiTagTypes.AnimationManufacturerString)
		{
			Id = 31;
			Md5 = "";
		}

		public string Md5 { get; set; }

		public override void Format(StringBuilder sb, DmsColorScheme colorScheme, bool useHexCharTag, ref uint monochromeColorOn, ref uint monochromeColorOff)
		{
			sb.AppendFormat("[ms{0},G,{1}]", Id, Md5);
		}
	}
}

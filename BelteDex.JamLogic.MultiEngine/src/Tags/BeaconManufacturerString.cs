/*
 * Writes beacon settings as a manufacturer-specific tag. The Mode enum is cast to int after an X,
 * and the frequency follows it, so mode value 1 with frequency 2 gives "[ms31,X1,2]".
 */
using System.Text;
using BelteDex.JamLogic.MultiEngine.Constants;
using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.MultiEngine.Tags
{
	public class BeaconManufacturerString : MultiManufacturerString
	{
		public BeaconManufacturerString() : base(MultiTagTypes.BeaconManufacturerString)
		{
			Id = 31;
			Mode = BeaconMode.Off;
			Frequency = 0;
		}

		public BeaconMode Mode { get; set; }
		public int Frequency { get; set; }

		public override void Format(StringBuilder sb, DmsColorScheme colorScheme, bool useHexCharTag, ref uint monochromeColorOn, ref uint monochromeColorOff)
		{
			sb.AppendFormat("[ms{0},X{1},{2}]", Id, (int)Mode, Frequency);
		}
	}
}

/*
 * Writes a radar trigger as a manufacturer-specific tag. It writes K for km/h units and R for any
 * other unit, then V and W. The defaults give "[ms31,K0,255]".
 */
using System.Text;
using BelteDex.JamLogic.MultiEngine.Constants;
using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.MultiEngine.Tags
{
	public class RadarTriggerManufacturerString : MultiManufacturerString
	{
		public RadarTriggerManufacturerString() : base(MultiTagTypes.RadarManufacturerString)
		{
			Id = 31;
			Units = RadarTriggerUnits.KmH;
			V = 0;
			W = 255;
		}

		public RadarTriggerUnits Units { get; set; }
		public int V { get; set; }
		public int W { get; set; }

		public override void Format(StringBuilder sb, DmsColorScheme colorScheme, bool useHexCharTag, ref uint monochromeColorOn, ref uint monochromeColorOff)
		{
			sb.AppendFormat("[ms{0},{1}{2},{3}]", Id, (Units == RadarTriggerUnits.KmH) ? 'K' : 'R', V, W);
		}
	}
}

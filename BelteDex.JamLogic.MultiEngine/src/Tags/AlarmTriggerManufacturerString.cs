/*
 * Writes an alarm trigger as a manufacturer-specific tag holding the Id and then the AlarmBits
 * value cast to int after a Z, so Id 31 with bits worth 5 gives "[ms31,Z5]".
 */
using System.Text;
using BelteDex.JamLogic.MultiEngine.Constants;
using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.MultiEngine.Tags
{
	public class AlarmTriggerManufacturerString : MultiManufacturerString
	{
		public AlarmTriggerManufacturerString() : base(MultiTagTypes.AlarmManufacturerString)
		{
			Id = 31;
			AlarmBits = Alarms.None;
		}

		public Alarms AlarmBits { get; set; }

		public override void Format(StringBuilder sb, DmsColorScheme colorScheme, bool useHexCharTag, ref uint monochromeColorOn, ref uint monochromeColorOff)
		{
			sb.AppendFormat("[ms{0},Z{1}]", Id, (int)AlarmBits);
		}
	}
}

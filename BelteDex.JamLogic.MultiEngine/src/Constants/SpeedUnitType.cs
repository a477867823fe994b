/*
 * Speed unit with KmH as 0 and Mph as 1, the reverse of RadarTriggerUnits.
 */
namespace BelteDex.JamLogic.MultiEngine.Constants
{
	public enum SpeedUnitType
	{
		KmH = 0,
		Mph = 1,
	}
}

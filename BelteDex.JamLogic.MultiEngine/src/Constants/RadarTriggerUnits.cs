/*
 * Radar trigger unit with MpH as 0 and KmH as 1, the reverse of SpeedUnitType.
 */
namespace BelteDex.JamLogic.MultiEngine.Constants
{
	public enum RadarTriggerUnits
	{
		MpH = 0,
		KmH = 1,
	}
}

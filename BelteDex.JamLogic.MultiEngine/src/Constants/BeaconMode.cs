/*
 * Beacon modes, with Off as 0 and the other three numbered 1 to 3.
 */
namespace BelteDex.JamLogic.MultiEngine.Constants
{
	public enum BeaconMode
	{
		Off = 0,
		LeftRight,
		Corners,
		TopBottom,
	}
}

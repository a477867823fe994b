/*
 * Moving-text mode: Off (0), Linear (1) or Circular (2).
 */
namespace BelteDex.JamLogic.MultiEngine.Constants
{
	public enum MovingTextType
	{
		Off,
		Linear,
		Circular,
	}
}

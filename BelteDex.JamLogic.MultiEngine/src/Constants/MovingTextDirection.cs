/*
 * Direction of moving text, Left (0) or Right (1).
 */
namespace BelteDex.JamLogic.MultiEngine.Constants
{
	public enum MovingTextDirection
	{
		Left,
		Right,
	}
}

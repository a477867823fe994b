/*
 * Modes numbered 1 to 4, starting from Other; zero has no name.
 */
namespace BelteDex.JamLogic.Model.Constants;
public enum DmsActiondMode
{
	Other = 1,
	Disable,
	Normal,
	Schedule
}

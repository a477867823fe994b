/*
 * Lamp states numbered 1 to 3, namely Other, NoError and Fail; zero has no name.
 */
namespace BelteDex.JamLogic.Model.Constants;
public enum DmsLampStatus
{
	Other = 1,
	NoError,
	Fail
}

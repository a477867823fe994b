/*
 * Test states numbered 1 to 4; zero has no name.
 */
namespace BelteDex.JamLogic.Model.Constants;
public enum DmsClimateCtrlTestActivation
{
	Other = 1,
	NoTest = 2,
	Test = 3,
	TestAborted = 4
}

/*
 * Control modes numbered 1 to 6, starting from Other; zero has no name.
 */
namespace BelteDex.JamLogic.Model.Constants;

public enum DmsControlMode
{
	Other = 1,
	Local,
	External,
	Central,
	CentralOverride,
	Simulation
}

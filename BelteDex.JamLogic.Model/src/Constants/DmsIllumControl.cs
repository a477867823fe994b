/*
 * Byte-backed illumination-control modes numbered 0 to 6, with Undefined as the default value.
 */
namespace BelteDex.JamLogic.Model.Constants;

public enum DmsIllumControl:byte
{
	Undefined = 0,
	Other = 1,
	Photocell,
	Timer,
	Manual,
	ManualDirect,
	ManualIndexed
}

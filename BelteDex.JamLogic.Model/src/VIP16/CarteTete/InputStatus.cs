/*
 * Input status, implicitly numbered Ok 0, Fail 1, Unknown 2 and Unused 3.
 */
namespace BelteDex.JamLogic.Model.VIP16.CarteTete;

public enum InputStatus
{
	Ok,
	Fail,
	Unknown,
	Unused
}

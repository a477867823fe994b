/*
 * Lock kinds, implicitly numbered None 0, Yellow 1 and Red 2.
 */
namespace BelteDex.JamLogic.Model.TLD;

public enum TldLockType
{
	None,
	Yellow,
	Red,
}

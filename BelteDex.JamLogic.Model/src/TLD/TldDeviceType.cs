/*
 * Tld device kind: Intersection at 0, the unset value, or Individual.
 */
namespace BelteDex.JamLogic.Model.TLD;

public enum TldDeviceType : int
{
	Intersection = 0,
	Individual = 1
}

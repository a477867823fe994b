/*
 * Preemption timing choices numbered 0 to 3, with UsePhase as the unset value.
 */
namespace BelteDex.JamLogic.Model.TLD;

public enum TldPreemptionTimings
{
	UsePhase = 0,
	Unlimited = 1,
	UseDiffMax = 2,
	UseDiffFixed = 3
}

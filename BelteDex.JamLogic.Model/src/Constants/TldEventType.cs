/*
 * Tld event kinds stored in a single byte, numbered 0 to 3.
 */
namespace BelteDex.JamLogic.Model.Constants;

public enum TldEventType : byte {
	Boot = 0,
	UnitStatus = 1,
	ClusterStatus = 2,
	PhasePlanChange = 3,
}

/*
 * Utility query rights as bits: None is 0, SnmpQuery is 1 and RciQuery is 2.
 */
namespace BelteDex.JamLogic.Model.Security.Rights;

[Flags]
public enum UtilitiesRights : long
{
	None = 0,
	SnmpQuery = 1,
	RciQuery = 2
}

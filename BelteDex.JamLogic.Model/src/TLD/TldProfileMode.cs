/*
 * Profile mode: MultiPhase at 0, the unset value, or StaticPhase.
 */
namespace BelteDex.JamLogic.Model.TLD;

public enum TldProfileMode
{
	MultiPhase = 0,
	StaticPhase = 1
}

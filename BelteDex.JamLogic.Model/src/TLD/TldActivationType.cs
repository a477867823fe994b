/*
 * Activation kinds, implicitly numbered 0 to 4, with None at 0.
 */
namespace BelteDex.JamLogic.Model.TLD;

public enum TldActivationType
{
	None,
	MinRecall,
	MaxRecall,
	SoftRecall,
	Call,
}

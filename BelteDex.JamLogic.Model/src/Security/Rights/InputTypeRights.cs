/*
 * Input source rights as bits 1, 2 and 4 that can be combined, held in a long.
 */
namespace BelteDex.JamLogic.Model.Security.Rights;

[Flags]
public enum InputTypeRights : long
{
	MnDot = 1,
	Vermont = 2,
	BlueFax = 4
}

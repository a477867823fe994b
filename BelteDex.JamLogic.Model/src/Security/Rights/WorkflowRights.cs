/*
 * Workflow rights take bits 1 to 32. All sets every one of the low 31 bits, 0x7FFFFFFF.
 */
namespace BelteDex.JamLogic.Model.Security.Rights;

[Flags]
public enum WorkflowRights : long
{
	StartStop = 1,
	ReadScript = 2,
	WriteScript = 4,
	Run = 8,
	Create = 16, // 0x0000000000000010
	Schedule = 32, // 0x0000000000000020
	All = 2147483647, // 0x000000007FFFFFFF
}

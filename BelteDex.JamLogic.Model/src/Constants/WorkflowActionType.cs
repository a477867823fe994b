/*
 * Workflow action kinds. Task stands apart at 100, and NotSet at 0 is the unset value.
 */
namespace BelteDex.JamLogic.Model.Constants;

public enum WorkflowActionType {
	NotSet = 0,
	Decision = 1,
	SetVariable = 2,
	Task = 100
}

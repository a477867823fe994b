/*
 * Overall workflow state. Unknown is 0, so it is the value of an unset field.
 */
namespace BelteDex.JamLogic.Model.Constants;

public enum WorkflowState {
	Unknown = 0,
	Ok = 1,
	Error = 2,
}

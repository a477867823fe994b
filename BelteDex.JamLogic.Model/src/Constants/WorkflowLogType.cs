/*
 * Severity of a workflow log entry, numbered 0 to 3.
 */
namespace BelteDex.JamLogic.Model.Constants;

public enum WorkflowLogType {
	Information = 0,
	Debug = 1,
	Warning = 2,
	Error = 3
}

/*
 * Workflow run state for a device, with Stopped at 0 as the unset value.
 */
namespace BelteDex.JamLogic.Model.Constants;

public enum WorkflowStateDevice {
	Stopped = 0,
	Running = 1,
	Error = 2
}

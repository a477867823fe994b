/*
 * Task states. Queued is 0, so it is the value of an unset field.
 */
namespace BelteDex.JamLogic.Model.Constants;

public enum TaskStatus {
	Queued = 0,
	Executing = 1,
	Idle = 2,
	Error = 3,
	Done = 4,
	TimedOut = 5,
	Unknown = 6,
	Canceled = 7,
}

/*
 * Result of a scheduled device task. ConnectionError, not Success, is 0 and is therefore the value
 * of an unset field.
 */
namespace BelteDex.JamLogic.Model.Constants;

public enum UserScheduledDeviceTaskStatus {
	ConnectionError = 0,
	Success = 1,
	Timeout = 2,
	NotSupported = 3,
	Error = 4,
	Unknown = 5
}

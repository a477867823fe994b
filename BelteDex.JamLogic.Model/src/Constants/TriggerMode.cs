/*
 * Trigger modes numbered from 1. With no 0 member, an unset field holds a value that has no name.
 */
namespace BelteDex.JamLogic.Model.Constants;

public enum TriggerMode {
	Other = 1,
	Disabled = 2,
	Modify = 3,
	Clear = 4,
	Error = 5,
	EdgeTrigger = 6,
	LevelTrigger = 7,
}

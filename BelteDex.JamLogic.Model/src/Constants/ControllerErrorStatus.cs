/*
 * Controller error flags, one power of two each from 1 to 16; None means that no bit is set.
 */
namespace BelteDex.JamLogic.Model.Constants;
[Flags]
public enum ControllerErrorStatus
{
	None = 0,
	Other = 1,
	Prom = 2,
	Program = 4,
	Ram = 8,
	ControllerToDisplayInterface = 16
}

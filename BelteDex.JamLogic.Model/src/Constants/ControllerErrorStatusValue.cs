/*
 * Same names and values as ControllerErrorStatus, with the Flags attribute written fully
 * qualified.
 */
namespace BelteDex.JamLogic.Model.Constants;
[System.Flags]
public enum ControllerErrorStatusValue
{
	None = 0,
	Other = 1,
	Prom = 2,
	Program = 4,
	Ram = 8,
	ControllerToDisplayInterface = 16
}

/*
 * Error codes numbered 0 to 3; BadCrc, at zero, is also the default value.
 */
namespace BelteDex.JamLogic.Model.Constants;
public enum CommStatus
{
	BadCrc = 0,
	BadCommand = 1,
	UnableToPerform = 2,
	BadArgument = 3
}

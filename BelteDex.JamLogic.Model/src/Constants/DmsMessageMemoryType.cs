/*
 * Memory types numbered implicitly 0 to 7, with TmgSpecial set apart at 99.
 */
namespace BelteDex.JamLogic.Model.Constants;

public enum DmsMessageMemoryType
{
    Undefined = 0,
    Other,
    Permanent,
    Changeable,
    Volatile,
    CurrentBuffer,
    Schedule,
    Blank,
	TmgSpecial = 99
}

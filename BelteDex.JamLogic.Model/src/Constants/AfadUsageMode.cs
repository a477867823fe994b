/*
 * Byte-backed usage modes numbered 0 to 2; Off, at zero, is the default value.
 */
namespace BelteDex.JamLogic.Model.Constants;
public enum AfadUsageMode : byte
{
    Off = 0,
    Deploying = 1,
    Flagging = 2
}

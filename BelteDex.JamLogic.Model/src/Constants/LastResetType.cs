/*
 * Reset causes numbered 0 to 12 by position; PowerReset is 0 and the default, Unknown is 12, and
 * inserting a member renumbers all after it.
 */
namespace BelteDex.JamLogic.Model.Constants
{
    public enum LastResetType
    {
        PowerReset,
        Rs232TimeOut,
        Rs485TimeOut,
        ResetNowCommand,
        PowerOn,
        BrownOut,
        WatchdogTimeOut,
        Software,
        External,
        ConfigWordMismatch,
        IllegalOpCode,
        Trap,
        Unknown,
    }
}

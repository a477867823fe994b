/*
 * One log type, Log, which is 0 and therefore also the default.
 */
namespace BelteDex.JamLogic.Model.Constants
{
    public enum EventLogLogType
    {
        Log,
    }
}

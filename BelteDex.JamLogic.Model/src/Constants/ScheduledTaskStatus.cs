/*
 * Task states 0 to 10 by position; Nothing is the default, and Retry 9 and Starting 10 come after
 * Unknown 8.
 */
namespace BelteDex.JamLogic.Model.Constants
{
    public enum ScheduledTaskStatus
    {
        Nothing,
        Created,
        WaitingToRun,
        Running,
        WaitingForEvents,
        Completed,
        Canceled,
        Faulted,
        Unknown,
        Retry,
        Starting
    }
}

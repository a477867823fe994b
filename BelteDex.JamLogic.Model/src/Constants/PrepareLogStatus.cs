/*
 * Log preparation states 1 to 4; the first three match PrepareScheduleStatus.
 */
namespace BelteDex.JamLogic.Model.Constants
{
    public enum PrepareLogStatus
    {
        Error = 1,
        Ready,
        Prepare,
        Delete
    }
}

/*
 * Schedule preparation states: Error 1, Ready 2, Prepare 3; 0 is unnamed.
 */
namespace BelteDex.JamLogic.Model.Constants
{
    public enum PrepareScheduleStatus
    {
        Error = 1,
        Ready,
        Prepare
    }
}

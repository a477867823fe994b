/*
 * Event actions 1 to 3, numbered like the first three EventLogStatus members; 0 is unnamed.
 */
namespace BelteDex.JamLogic.Model.Constants
{
    public enum EventConfigAction
    {
        Other = 1,
        Disabled,
        Log,
    }
}

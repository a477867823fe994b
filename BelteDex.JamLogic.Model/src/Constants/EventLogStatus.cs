/*
 * Byte-sized log states 1 to 4; 1 to 3 match EventConfigAction.
 */
namespace BelteDex.JamLogic.Model.Constants
{
    public enum EventLogStatus : byte
    {
        Other = 1,
        Disabled,
        Log,
        Error,
    }
}

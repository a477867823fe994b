/*
 * Byte log kinds spaced by ten: Unknown 0, Step 10, Event 20.
 */
namespace BelteDex.JamLogic.Model.Constants
{
    public enum LogType : byte
    {
        Unknown = 0,
        Step = 10,
        Event = 20
    }
}

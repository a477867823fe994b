/*
 * Byte-sized log modes 1 to 7, matching EventConfigMode position by position.
 */
namespace BelteDex.JamLogic.Model.Constants
{
    public enum EventLogMode : byte
    {
        Other = 1,
        OnChange,
        Greater,
        Smaller,
        Hysteresis,
        Periodic,
        Bitwise,
    }
}

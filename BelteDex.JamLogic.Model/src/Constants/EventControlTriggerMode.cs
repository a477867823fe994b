/*
 * Trigger modes 1 to 7; 0 has no member, so a zeroed field names none.
 */
namespace BelteDex.JamLogic.Model.Constants
{
    public enum EventControlTriggerMode
    {
        Other = 1,
        Disabled = 2,
        Modify = 3,
        Clear = 4,
        Error = 5,
        Edge = 6,
        Level = 7
    }


}

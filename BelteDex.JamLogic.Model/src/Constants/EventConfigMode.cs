/*
 * Event trigger modes 1 to 7, in the same order and numbers as EventLogMode.
 */
namespace BelteDex.JamLogic.Model.Constants
{
    public enum EventConfigMode
    {
        Other = 1,
        OnChange,
        GreaterThanValue,
        SmallerThanValue,
        HysteresisBound,
        Periodic,
        AndedWithValue,
    }
}

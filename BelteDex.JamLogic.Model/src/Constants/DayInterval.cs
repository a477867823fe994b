/*
 * Ordinal positions numbered 0 to 4, with Last at 4, straight after Fourth.
 */
namespace BelteDex.JamLogic.Model.Constants;
public enum DayInterval
{
    First = 0,
    Second = 1,
    Third = 2,
    Fourth = 3,
    Last = 4
}

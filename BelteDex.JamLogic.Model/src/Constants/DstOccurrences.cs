/*
 * Occurrence within a month: First to Fourth are 1 to 4, Last 5, SecondLast 6 through FourthLast
 * 8, and SpecificDayOfMonth 9.
 */
namespace BelteDex.JamLogic.Model.Constants
{
    public enum DstOccurrences
    {
        First = 1,
        Second,
        Third,
        Fourth,
        Last,
        SecondLast,
        ThirdLast,
        FourthLast,
        SpecificDayOfMonth
    }
}

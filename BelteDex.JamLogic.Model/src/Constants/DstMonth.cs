/*
 * Months 1 to 12 match DateTime.Month; Absolute 13, None 14 and Other 15 follow, and 0 has no
 * name.
 */
namespace BelteDex.JamLogic.Model.Constants
{
    public enum DstMonth
    {
        January = 1,
        February,
        March,
        April,
        May,
        June,
        July,
        August,
        September,
        October,
        November,
        December,
        Absolute,
        None,
        Other
    }
}

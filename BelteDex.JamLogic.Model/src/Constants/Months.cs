/*
 * Calendar months 1 to 12, equal to DateTime.Month; 0 has no member, so default(Months) names
 * nothing.
 */
namespace BelteDex.JamLogic.Model.Constants
{
    public enum Months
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
        December
    }
}

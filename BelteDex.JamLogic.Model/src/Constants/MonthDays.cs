/*
 * Day kinds 0 to 9; each weekday sits at its System.DayOfWeek number plus 3, Sunday 3 through
 * Saturday 9.
 */
namespace BelteDex.JamLogic.Model.Constants
{
    public enum MonthDays
    {
        Day,
        WorkingDay,
        WeekEndDay,
        Sunday,
        Monday,
        Tuesday,
        Wednesday,
        Thursday,
        Friday,
        Saturday,
    }
}

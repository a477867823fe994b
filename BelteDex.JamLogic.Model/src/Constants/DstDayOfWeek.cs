/*
 * Days numbered 1 to 7, one above System.DayOfWeek: Wednesday is 4 here and 3 there.
 */
namespace BelteDex.JamLogic.Model.Constants
{
    public enum DstDayOfWeek
    {
        Sunday = 1,
        Monday,
        Tuesday,
        Wednesday,
        Thursday,
        Friday,
        Saturday
    }
}

/*
 * Day periods 0 to 2; All is 0 and the default.
 */
namespace BelteDex.JamLogic.Model.Constants
{
    public enum PeriodOfDay
    {
        All,
        Day,
        Night
    }
}

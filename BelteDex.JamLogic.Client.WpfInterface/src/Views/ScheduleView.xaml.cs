/*
 * Selects whether the schedule view shows a week or a month.
 */
namespace BelteDex.JamLogic.Client.WpfInterface.Views
{
    public enum ScheduleViewMode
    {
        Week,
        Month,
    }
}

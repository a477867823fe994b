/*
 * Date link modes: full date and time, time only, or day of week plus time.
 */
namespace BelteDex.JamLogic.Model.Containers;

public enum ReportDateLinkMode
{
	DateAndTime = 0,
	Time = 1,
	DayOfWeekAndTime = 2
}

/*
 * Date and time parts a report can group by, numbered 0 to 7.
 */
namespace BelteDex.JamLogic.Model.Containers;

public enum ReportGroupingDateTimeType
{
	Date = 0,
	Year = 1,
	Month = 2,
	Day = 3,
	Time = 4,
	Hour = 5,
	Minute = 6,
	DatePlus12 = 7
}

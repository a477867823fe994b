/*
 * Part of a log entry that a report reads, with Value at 0.
 */
namespace BelteDex.JamLogic.Model.Containers;

public enum ReportLogSourceElement
{
	Value = 0,
	DateTime = 1,
	Duration = 2,
	DurationInTimePeriod = 3,
	DateTimeEnd = 4
}

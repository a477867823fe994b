/*
 * Kind of value a report filter compares: number, string, date or time span.
 */
namespace BelteDex.JamLogic.Model.Containers;

public enum ReportFilterType
{
	Numeric = 0,
	String = 1,
	DateTime = 2,
	TimeSpan = 3
}

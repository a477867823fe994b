/*
 * How report rows are grouped. None at 0 is the unset value.
 */
namespace BelteDex.JamLogic.Model.Containers;

public enum ReportGroupingType
{
	None = 0,
	Equality = 1,
	NumericRange = 2,
	TimeRange = 3,
	DateTime = 4
}

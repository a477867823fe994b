/*
 * Numeric comparisons for report filters, with Equal at 0 as the unset value.
 */
namespace BelteDex.JamLogic.Model.Containers;

public enum ReportNumericFilterType
{
	Equal = 0,
	Less = 1,
	LessOrEqual = 2,
	Greater = 3,
	GreaterOrEqual = 4,
	ContainsFlag = 5,
	Different = 6
}

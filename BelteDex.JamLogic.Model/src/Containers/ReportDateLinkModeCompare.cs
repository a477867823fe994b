namespace BelteDex.JamLogic.Model.Containers;

/// <summary>
/// Equal is 0 and is the default comparison.
/// </summary>
public enum ReportDateLinkModeCompare
{
	Equal = 0,
	ValueInRange = 1,
	RangeHaveValue = 2,
	RangeOverlap = 3,
	ValuesBeforeOrAtDate = 4,
	/// <summary>
	/// The value's time falls in the row's time group as it is, without the report's time offset.
	/// </summary>
	DateTimeGroupingUnadjusted = 5
}

namespace BelteDex.JamLogic.Model.Containers;

/// <summary>
/// Specific is 0 and uses explicit bounds.
/// </summary>
public enum ReportGroupingTimeRangeType
{
	Specific = 0,
	Month = 1,
	Year = 2,
	/// <summary>
	/// Intervals of the grouping's TimeRange.
	/// </summary>
	LikeIntervals = 3
}

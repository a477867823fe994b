namespace BelteDex.JamLogic.Model.Containers;

/// <summary>
/// Last is 0 and is the default. Second (10) and BeforeLast (11) were added after the aggregate
/// operations.
/// </summary>
public enum ReportDataSourceOperation
{
	Last = 0,
	List = 1,
	First = 2,
	Average = 3,
	Sum = 4,
	Count = 5,
	Min = 6,
	Max = 7,
	Empty = 8,
	EvaluateFormula = 9,
	Second = 10, // 0x0000000A
	BeforeLast = 11,
	/// <summary>
	/// Only for formulas: the result shifted by a number of milliseconds.
	/// </summary>
	OffsetMilliseconds = 12
}

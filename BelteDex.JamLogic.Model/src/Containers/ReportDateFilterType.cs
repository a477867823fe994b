/*
 * Preset date windows for report filters. Range is 0 and the unset value, and the other members
 * name periods measured against the current time.
 */
namespace BelteDex.JamLogic.Model.Containers;

public enum ReportDateFilterType
{
	Range = 0,
	FixedDateToNow = 1,
	PreviousDay = 2,
	Last24H = 3,
	PreviousWeek = 4,
	Last7Days = 5,
	LastMonth = 6,
	LastYear = 7,
	Now = 8,
	BeforeNow = 9,
	AfterNow = 10, // 0x0000000A
	Today = 11, // 0x0000000B
	ThisWeek = 12, // 0x0000000C
	ThisMonth = 13, // 0x0000000D
	PreviousMonth = 14, // 0x0000000E
	PreviousYear = 15, // 0x0000000F
	ThisYear = 16 // 0x00000010
}

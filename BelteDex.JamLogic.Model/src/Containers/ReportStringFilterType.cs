/*
 * String comparisons for report filters, with Equal at 0 as the unset value.
 */
namespace BelteDex.JamLogic.Model.Containers;

public enum ReportStringFilterType
{
	Equal = 0,
	Contains = 1,
	BeginsWith = 2,
	Different = 3
}

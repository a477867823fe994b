/*
 * Report sort order: ascending at 0, descending at 1.
 */
namespace BelteDex.JamLogic.Model.Containers;

public enum ReportSortDirection
{
	Asc = 0,
	Desc = 1
}

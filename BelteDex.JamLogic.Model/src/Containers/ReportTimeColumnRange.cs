/*
 * Time span covered by report time columns, with UseSchemaDate at 0 as the unset value.
 */
namespace BelteDex.JamLogic.Model.Containers;

public enum ReportTimeColumnRange
{
	UseSchemaDate = 0,
	OneDay = 1,
	OneWeek = 2
}

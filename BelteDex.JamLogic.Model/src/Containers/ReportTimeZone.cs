/*
 * Report time zone: that of the current enterprise, or a specific one.
 */
namespace BelteDex.JamLogic.Model.Containers;

public enum ReportTimeZone
{
	CurrentEnterprise = 0,
	Specific = 1
}

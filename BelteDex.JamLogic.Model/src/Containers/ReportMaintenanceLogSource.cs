/*
 * Maintenance log field a report reads: date and time, user, or message.
 */
namespace BelteDex.JamLogic.Model.Containers;

public enum ReportMaintenanceLogSource
{
	DateTime = 0,
	User = 1,
	Message = 2
}

/*
 * Whether a report uses the user's culture or a specific culture.
 */
namespace BelteDex.JamLogic.Model.Containers;

public enum ReportCulture
{
	User = 0,
	Specific = 1
}

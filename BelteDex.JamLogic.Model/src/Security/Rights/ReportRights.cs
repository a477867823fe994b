/*
 * Report feature rights as bits 1, 2, 4 and 8, held in a long.
 */
namespace BelteDex.JamLogic.Model.Security.Rights;

[Flags]
public enum ReportRights : long
{
	Cat20 = 1,
	HeatMap = 2,
	ReportEditor = 4,
	DeviceSelection = 8
}

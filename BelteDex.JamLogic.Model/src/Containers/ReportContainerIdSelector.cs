/*
 * Container id selection rule for reports: None, or SameNetworkAddress.
 */
namespace BelteDex.JamLogic.Model.Containers;

public enum ReportContainerIdSelector
{
	None = 0,
	SameNetworkAddress = 1
}

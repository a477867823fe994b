/*
 * Ways to choose which containers a report covers, with None at 0.
 */
namespace BelteDex.JamLogic.Model.Containers;

public enum ReportContainerFilterType
{
	None = 0,
	ContainerList = 1,
	EnterpriseList = 2,
	ActiveSwz = 3,
	EnterpriseNames = 4
}

/*
 * Key bits for linking report data. The combined members are OR sums, so ContainerIdDateTime is 1
 * | 4 = 5.
 */
namespace BelteDex.JamLogic.Model.Containers;

[Flags]
public enum ReportLinkKeys
{
	None = 0,
	ContainerId = 1,
	EnterpriseId = 2,
	DateTime = 4,
	ContainerIdEnterpriseId = ContainerId | EnterpriseId,
	ContainerIdDateTime = ContainerId | DateTime,
	ContainerIdEnterpriseIdDateTime = ContainerId | EnterpriseId | DateTime
}

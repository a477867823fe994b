/*
 * Report data source kinds numbered 0 to 7, with ContainerProperty as the unset value.
 */
namespace BelteDex.JamLogic.Model.Containers;

public enum ReportDataSourceType
{
	ContainerProperty = 0,
	DeviceLog = 1,
	ActionLog = 2,
	Time = 3,
	EnterpriseNames = 4,
	Formula = 5,
	MaintenanceLog = 6,
	PropertySort = 7
}

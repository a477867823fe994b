/*
 * Organization fields a report can show, numbered 0 to 8.
 */
namespace BelteDex.JamLogic.Model.Containers;

public enum ReportOrganizationProperty
{
	Name = 0,
	State = 1,
	TimeZone = 2,
	Company = 3,
	Contact = 4,
	Phone = 5,
	Email = 6,
	CreationDate = 7,
	CreatedBy = 8
}

/*
 * How a report value is formatted on output. Normal at 0 is the unset value.
 */
namespace BelteDex.JamLogic.Model.Containers;

public enum ReportOutputFormat
{
	Normal = 0,
	Integer = 1,
	Fractional2Digits = 2,
	Uppercase = 3,
	Lowercase = 4,
	UtcTime = 5,
	Enumeration = 6,
	Custom = 7,
	ContainerNameFromId = 8,
	ContainerPathFromId = 9
}

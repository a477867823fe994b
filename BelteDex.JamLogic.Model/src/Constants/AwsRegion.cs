/*
 * AWS regions with implicit numbers 0 to 15 in declaration order, each one tagged PreserveEnum.
 * UsEast1 is 0 and therefore the default, and inserting a region renumbers every region after it.
 */
namespace BelteDex.JamLogic.Model.Constants;

public enum AwsRegion
{
    [PreserveEnum]
    UsEast1,
	[PreserveEnum]
    UsEast2,
    [PreserveEnum]
    UsWest1,
	[PreserveEnum]
    UsWest2,
	[PreserveEnum]
    CaCentral1,
	[PreserveEnum]
    EuCentral1,
	[PreserveEnum]
    EuWest1,
    [PreserveEnum]
    EuWest2,
	[PreserveEnum]
    EuWest3,
	[PreserveEnum]
    ApNortheast1,
	[PreserveEnum]
    ApNortheast2,
	[PreserveEnum]
    ApNortheast3,
	[PreserveEnum]
    ApSoutheast1,
	[PreserveEnum]
    ApSoutheast2,
	[PreserveEnum]
    ApSouth1,
	[PreserveEnum]
    SaEast1
}

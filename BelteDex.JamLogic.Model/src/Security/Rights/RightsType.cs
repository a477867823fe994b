namespace BelteDex.JamLogic.Model.Security.Rights;

/// <summary>
/// Category codes, not flags. Each value names which rights enum a stored mask belongs to.
/// </summary>
public enum RightsType : long
{
	Input = 3,
	ContainerBase = 100, // 0x0000000000000064
	DeviceVms = 101, // 0x0000000000000065
	DevicePtss = 102, // 0x0000000000000066
	Workflow = 200, // 0x00000000000000C8
	Utilities = 500, // 0x00000000000001F4
	Admin = 1000, // 0x00000000000003E8
	Report = 2000, // 0x00000000000007D0
	Ui = 4000, // 0x0000000000000FA0
}

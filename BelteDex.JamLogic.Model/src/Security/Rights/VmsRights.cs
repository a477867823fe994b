namespace BelteDex.JamLogic.Model.Security.Rights;

/// <summary>
/// Composite members: Activator 15 = ActivateMessage | ActivateGraphic | BlankSign |
/// ActivateSchedule, and Maintenance 0x3F00 = the six test bits from 0x100 to 0x2000.
/// </summary>
[Flags]
public enum VmsRights : long
{
	ActivateMessage = 1,
	ActivateGraphic = 2,
	BlankSign = 4,
	ActivateSchedule = 8,
	Activator = 15, // 0x000000000000000F
	LightSensorTest = 256, // 0x0000000000000100
	PixelTest = 512, // 0x0000000000000200
	FanTest = 1024, // 0x0000000000000400
	TempSensorTest = 2048, // 0x0000000000000800
	PowerSensorTest = 4096, // 0x0000000000001000
	HumiditySensorTest = 8192, // 0x0000000000002000
	Maintenance = 16128, // 0x0000000000003F00
	RadarPowerOverride = 65536, // 0x0000000000010000
	MultiConfig = 131072, // 0x0000000000020000
	Dbs = 262144, // 0x0000000000040000
	ControlParams = 524288, // 0x0000000000080000
	SetupBrightness = 1048576, // 0x0000000000100000
	MessageOverride = 2097152, // 0x0000000000200000
	ModifyEventLog = 4194304, // 0x0000000000400000
	ClearEventLog = 8388608, // 0x0000000000800000
	UpdateTmgFirmware = 16777216, // 0x0000000001000000
	SetAllLocalUserAccounts = 33554432, // 0x0000000002000000
	/// <summary>
	/// All minus Dbs: 0x7FFFFFFF - 0x40000 = 0x7FFBFFFF.
	/// </summary>
	AllWithoutDbs = 2147221503, // 0x000000007FFBFFFF
	All = 2147483647, // 0x000000007FFFFFFF
}

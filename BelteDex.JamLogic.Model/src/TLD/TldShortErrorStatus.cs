namespace BelteDex.JamLogic.Model.TLD;

/// <summary>
/// A single status can carry several error bits. Ok is 0; test it with equality. Reserved holds bit
/// 0, so the defined errors start at 2.
/// </summary>
[Flags]
public enum TldShortErrorStatus
{
	Ok = 0,
	Reserved = 1,
	LampDefect = 2,
	DeviceChange = 4,
	UnitTimeout = 8,
	ActivateOutput = 16, // 0x00000010
	Gps = 32, // 0x00000020
	SystemOff = 64, // 0x00000040
	StartSignalPlan = 128, // 0x00000080
	StatusMail = 256, // 0x00000100
	WatchDog = 512, // 0x00000200
	CriticalPower = 1024, // 0x00000400
	MasterAlarm = 2048, // 0x00000800
	FirmwareVersion = 4096, // 0x00001000
	AlarmLowBatt = 8192, // 0x00002000
	MaxRetriesExceeded = 16384, // 0x00004000
	RfCollision = 32768, // 0x00008000
	GpsTimeout = 65536, // 0x00010000
	DadError = 131072, // 0x00020000
}

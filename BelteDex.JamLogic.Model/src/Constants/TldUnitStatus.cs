/*
 * Unit status bits that combine into one int. Ok is zero, and each of the other sixteen members
 * takes one of bits 0 to 15.
 */
namespace BelteDex.JamLogic.Model.Constants;

[Flags]
public enum TldUnitStatus {
	Ok = 0,
	MasterAlarm = 1,
	Timeout = 2,
	InputError = 4,
	OutputError = 8,
	LampDefect = 0x10,
	CriticalPower = 0x20,
	DeviceError = 0x40,
	FirmwareVersion = 0x80,
	AlarmLowBatt = 0x100,
	RfCollision = 0x200,
	MaxRetriesExceeded = 0x400,
	DeviceChange = 0x800,
	SystemOff = 0x1000,
	ProfilesNotSync = 0x2000,
	Gps = 0x4000,
	StandBy = 0x8000,

}

/*
 * Error bits that can be combined. None is zero, and the other twelve members each take one of
 * bits 0 to 11.
 */
namespace BelteDex.JamLogic.Model.Constants;

[Flags]
public enum TrafficLightErrorStatus {
	None = 0,
	LampDefect = 1,
	InvalidHardware = 2,
	Slave = 4,
	SlaveTimeout = 8,
	ActivateOutput = 0x10,
	Gps = 0x20,
	PowerOff = 0x40,
	Collision = 0x80,
	Start = 0x100,
	Boot = 0x200,
	StatusMail = 0x400,
	WatchDog = 0x800
}

/*
 * Error summary bits 0x1 to 0x2000, then Humidity at 0x4000, Reserved at 0x8000 and SignDisplayOff
 * at 0x2000000 (bit 25); bits 16 to 24 are unnamed.
 */
using System;
namespace BelteDex.JamLogic.Model.Constants
{
	[Flags]
	public enum ShortErrorStatus
	{
		None = 0,
		Other = 0x1,
		CommError = 0x2,
		Power = 0x4,
		AttachedDevice = 0x8,
		Lamp = 0x10,
		Pixel = 0x20,
		Photocell = 0x40,
		Message = 0x80,
		Controller = 0x100,
		WarningTemp = 0x200,
		ClimateControlSystem = 0x400,
		CriticalTemp = 0x800,
		DrumRotorSign = 0x1000,
		OpenDoor = 0x2000,
		Humidity = 16384,
		Reserved = 32768,
		SignDisplayOff = 33554432
	}
}

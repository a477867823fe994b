/*
 * The same bits as ShortErrorStatus up to Humidity, with Error in place of CommError at 0x2; there
 * is no Reserved or SignDisplayOff, so a value cast in with those bits prints as a whole number.
 */
using System;
namespace BelteDex.JamLogic.Model.Constants
{
	[Flags]
	public enum ShortErrorStatusValue
	{
		None = 0,
		Other = 0x1,
		Error = 0x2,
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
		Humidity = 16384
	}
}

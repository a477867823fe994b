/*
 * Lamp fault bits 0x1 to 0x4 and 0x80; Ok (0) means none set, and bits 0x8 to 0x40 are unnamed.
 */
using System;
namespace BelteDex.JamLogic.Model.Constants
{
	[Flags]
	public enum LampStatus
	{
		Ok = 0,
		AlwaysOn = 0x1,
		AlwaysOff = 0x2,
		LampShortOverload = 0x4,
		Timeout = 0x80
	}
}

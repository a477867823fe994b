/*
 * Signal head bits: an On and a Flash bit per light in bits 0 to 7, plus CustomBit at bit 15;
 * RedOn | GreenFlash is 0x21.
 */
using System;
namespace BelteDex.JamLogic.Model.Constants
{
	[Flags]
	public enum LightStatus
	{
		Off = 0,
		RedOn = 0x1,
		RedFlash = 0x2,
		YellowOn = 0x4,
		YellowFlash = 0x8,
		GreenOn = 0x10,
		GreenFlash = 0x20,
		SecondRedOn = 0x40,
		SecondRedFlash = 0x80,
		CustomBit = 0x8000
	}
}

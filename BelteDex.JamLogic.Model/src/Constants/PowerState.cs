/*
 * Power state bits 0x1 to 0x10; Ok, 0, means no bit set.
 */
using System;
namespace BelteDex.JamLogic.Model.Constants
{
	[Flags]
	public enum PowerState
	{
		Ok = 0,
		Defect = 0x1,
		Active = 0x2,
		Low = 0x4,
		VeryLow = 0x8,
		Unplugged = 0x10
	}
}

/*
 * Bit set of open doors, one bit for each of eight doors, so every combination fits in a byte;
 * Door1 | Door3 is 0x5.
 */
using System;
namespace BelteDex.JamLogic.Model.Constants
{
	[Flags]
	public enum DmsStatDoorOpen
	{
		/// <summary>
		/// None is 0, so HasFlag(None) is true for every value; test for no open door with == None.
		/// </summary>
		None = 0,
		Door1 = 0x1,
		Door2 = 0x2,
		Door3 = 0x4,
		Door4 = 0x8,
		Door5 = 0x10,
		Door6 = 0x20,
		Door7 = 0x40,
		Door8 = 0x80
	}
}

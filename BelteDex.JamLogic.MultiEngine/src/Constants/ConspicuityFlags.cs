/*
 * Combinable conspicuity flags using bits 3, 4, 6 and 7, with None as 0.
 */
using System;

namespace BelteDex.JamLogic.MultiEngine.Constants
{
    [Flags]
	public enum ConspicuityFlags
	{
		None = 0,
		CircleFlashing = 8,
		CirclePlain = 16,
		TopRightBottomLeftLine = 64,
		TopLeftBottomRightLine = 128,
	}
}

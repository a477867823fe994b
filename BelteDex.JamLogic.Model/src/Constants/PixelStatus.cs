using System;
namespace BelteDex.JamLogic.Model.Constants
{
	/// <summary>
	/// Unknown is 0, so a pixel with no bits set reads as Unknown, and HasFlag(Unknown) is always
	/// true.
	/// </summary>
	[Flags]
	public enum PixelStatus
	{
		Unknown = 0,
		StuckOn = 0x1,
		ColorError = 0x2,
		ElectricalError = 0x4,
		MechanicalError = 0x8,
		StuckOff = 0x10,
		PartialFailure = 0x20,
		ColumnError = 0x40,
		// Colour failures, several statuses at once, and a working pixel, on free bits.
		FailingGreen = 0x80,
		FailingAmber = 0x100,
		FailingRed = 0x200,
		MultiStatus = 0x400,
		Good = 0x800
	}
}

/*
 * 64-bit option bits for MULTI features, single bits 0x1 to 0x400 plus three package members that
 * combine them.
 */
using System;
namespace BelteDex.JamLogic.Model.Constants
{
	[Flags]
	public enum MultiParametersOptions : long
	{
		FixedBlinking = 1L,
		FixedPageTime = 2L,
		Beacon2Modes = 4L,
		BeaconFull = 8L,
		DynamicField = 0x10L,
		MovingText = 0x20L,
		Graphic = 0x40L,
		PageConditions = 0x80L,
		Conspicuity = 0x100L,
		BeaconOnOff = 0x200L,
		BeaconGlobalOption = 0x400L,
		/// <summary>
		/// 7 is FixedBlinking | FixedPageTime | Beacon2Modes.
		/// </summary>
		SpeedTrailerPackage = 7L,
		/// <summary>
		/// 0x1F8 sets bits 0x8 to 0x100: BeaconFull, DynamicField, MovingText, Graphic,
		/// PageConditions and Conspicuity.
		/// </summary>
		VmsFullPackage = 0x1F8L,
		/// <summary>
		/// 0x270 is DynamicField | MovingText | Graphic | BeaconOnOff.
		/// </summary>
		VmsNotBelteDexPackage = 0x270L
	}
}

/*
 * Bit set of push commands from 0x2 to 0x1000, with bit 0x1 unnamed; Reboot | Synchonize is 0x60,
 * and None, 0, means no command bit.
 */
using System;
namespace BelteDex.JamLogic.Model.Constants
{
	[Flags]
	public enum PushCommandStatus
	{
		None = 0,
		UpdateHbFrequency = 0x2,
		UpdateSamplingPeriod = 0x4,
		UpdateWakeUpTimeExt = 0x8,
		UpdateCongestionLevelConditions = 0x10,
		Reboot = 0x20,
		Synchonize = 0x40,
		UpdateGpsTolerence = 0x80,
		UpdateBearingTolerence = 0x100,
		UpdateMobileWzMode = 0x200,
		UpdatePushDebugMode = 0x400,
		UpdateFirmware = 0x800,
		UpdateMobileWzGpsSampling = 0x1000
	}
}

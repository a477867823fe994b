/*
 * Bit set of four input states, 0x1 to 0x8; None means no bit set.
 */
using System;
namespace BelteDex.JamLogic.Model.Constants
{
	[Flags]
	public enum IoStatus
	{
		None = 0,
		VehicleDetection = 0x1,
		Preemption = 0x2,
		Manual = 0x4,
		Pedestrian = 0x8
	}
}

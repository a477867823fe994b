/*
 * Byte lane state bits: Closed 1, Reopening 2, Shoulder 128; Closed | Shoulder is 129.
 */
using System;
namespace BelteDex.JamLogic.Model.Constants
{
	[Flags]
	public enum LaneType : byte
	{
		Normal = 0,
		Closed = 1,
		Reopening = 2,
		Shoulder = 128,
		/// <summary>
		/// Overriden is 255, every bit, so HasFlag of any member is true for it.
		/// </summary>
		Overriden = byte.MaxValue
	}
}

/*
 * Bit flags for eight I/O lines, one bit each, so values combine.
 */
using System;

namespace BelteDex.JamLogic.MultiEngine.Constants
{
    [Flags]
	public enum IoValueType
	{
		None	= 0,
		Io1		= 1,
		Io2		= 2,
		Io3		= 4,
		Io4		= 8,
		Io5		= 16,
		Io6		= 32,
		Io7		= 64,
		Io8		= 128
	}
}

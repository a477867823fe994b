/*
 * Combinable flags for text and graphic width or height overflow, with None as 0.
 */
using System;

namespace BelteDex.JamLogic.MultiEngine
{
    [Flags]
	public enum MatrixDrawingOverflow
	{
		None			= 0,
		TextWidth		= 1,
		TextHeight		= 2,
		GraphicWidth	= 4,
		GraphicHeight	= 8,
	}
}

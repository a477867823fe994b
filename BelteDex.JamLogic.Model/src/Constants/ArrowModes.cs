/*
 * Uint-backed arrow-board patterns numbered 0 to 10, with Blank at zero as the default value.
 */
namespace BelteDex.JamLogic.Model.Constants;
public enum ArrowModes : uint
{
	Blank = 0,
	Line = 1,
	LeftArrow = 2,
	RightArrow = 3,
	BidirectionalArrow = 4,
	Beacon = 5,
	LeftSeqArrow = 6,
	RightSeqArrow = 7,
	LeftChevron = 8,
	RightChevron = 9,
	Diamond = 10
}

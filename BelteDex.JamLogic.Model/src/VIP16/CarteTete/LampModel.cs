namespace BelteDex.JamLogic.Model.VIP16.CarteTete;

/// <summary>
/// Values 0 to 12 are implicit. Backlight and the pedestrian lamps have explicit values, 16, 32 and
/// 33, that keep them clear of that range.
/// </summary>
public enum LampModel
{
	Empty,
	Red,
	Yellow,
	Green,
	LeftRed,
	ForwardRed,
	RightRed,
	LeftYellow,
	ForwardYellow,
	RightYellow,
	LeftGreen,
	ForwardGreen,
	RightGreen,
	Backlight = 16, // 0x00000010
	PedestrianWalk = 32, // 0x00000020
	PedestrianWait = 33, // 0x00000021
	// Flashing, NCA and NCF lamps, numbered on from the pedestrian lamps.
	RightFlashingRed = 34,
	LeftFlashingRed = 35,
	SingleFlashingRed = 36,
	NcaYellow = 37,
	NcfYellow = 38,
	NcaGreen = 39,
	NcfGreen = 40,
	RightFlashingWhite = 41,
	LeftFlashingWhite = 42,
	SingleFlashingWhite = 43,
}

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
}

/*
 * Road surface states numbered 0 to 9, with Reserved at 4 and Reserved2 at 8.
 */
namespace BelteDex.JamLogic.Model.Constants;

public enum SurfaceState {
	Error = 0,
	Dry = 1,
	Moist = 2,
	Wet = 3,
	Reserved = 4,
	Frosty = 5,
	Snowy = 6,
	Icy = 7,
	Reserved2 = 8,
	Slushy = 9
}

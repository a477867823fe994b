/*
 * Light bits that can be combined, two for each lamp. For example, RedOn | GreenFlash is 1 + 32 =
 * 33.
 */
namespace BelteDex.JamLogic.Model.TLD;

[Flags]
public enum TldLightState
{
	Off = 0,
	RedOn = 1,
	RedFlash = 2,
	YellowOn = 4,
	YellowFlash = 8,
	GreenOn = 16, // 0x00000010
	GreenFlash = 32, // 0x00000020
	BacklightOn = 64, // 0x00000040
	BacklightFlash = 128, // 0x00000080
}

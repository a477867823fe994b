/*
 * Display board colour depth: monochrome, 8-bit grayscale, or 24-bit RGB.
 */
namespace BelteDex.JamLogic.Model.VIP16.Common;

public enum Vip16DisplayBoardColorScheme
{
	Monochrome = 0,
	Grayscale8Bits = 1,
	Rgb24Bits = 2
}

/*
 * Colour codes numbered 0 to 9, with Black at zero as the default value.
 */
namespace BelteDex.JamLogic.Model.Constants;
public enum ColorClassic
{
	Black = 0,
	Red = 1,
	Yellow = 2,
	Green = 3,
	Cyan = 4,
	Blue = 5,
	Magenta = 6,
	White = 7,
	Orange = 8,
	Amber = 9,
}

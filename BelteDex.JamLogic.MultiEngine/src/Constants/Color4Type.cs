/*
 * Colour values as 32-bit ARGB words with alpha in the top byte. Default is 0, which has zero
 * alpha.
 */
namespace BelteDex.JamLogic.MultiEngine.Constants
{
	
	public enum Color4Type:uint
	{
        Default = 0x00000000,
        Amber = 0xFFFF7E00,
        Red = 0xFFFF0000,
        Green = 0xFF00FF00,
        White = 0xFFFFFFFF,
        Black = 0xFF000000,
        Orange = 0xFFFFA500,
        Yellow = 0xFFFFFF00,
        Cyan = 0xFF00FFFF,
        Blue = 0xFF0000FF,
        Magenta = 0xFFFF00FF
	}

	
}

/*
 * Graphic pixel types numbered 1 to 4; zero has no name.
 */
namespace BelteDex.JamLogic.Model.Constants;
public enum DmsGraphicType
{
	Monochrome1BitGraphicType = 1,
	Monochrome8BitGraphicType,
	ColorClassicGraphicType,
	Color24BitGraphicType
}

/*
 * Errors numbered 1 to 6, starting from Other; zero has no name.
 */
namespace BelteDex.JamLogic.Model.Constants;
public enum DmsIllumBrightnessValuesError
{
	Other = 1,
	None,
	PhotocellGap,
	NegativeSlope,
	TooManyLevels,
	InvalidData
}

/*
 * Kind of temperature reading a log entry holds, numbered 0 to 9.
 */
namespace BelteDex.JamLogic.Model.Constants;

public enum TemperatureLogType {
	Ambient = 0,
	Cabinet = 1,
	SignHousing = 2,
	RoadSurface = 3,
	FreezePoint = 4,
	SubRoadSurface = 5,
	Air = 6,
	Dew = 7,
	WetBulb = 8,
	Pavement = 9
}

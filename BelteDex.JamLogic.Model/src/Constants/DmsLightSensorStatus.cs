/*
 * Sensor status numbered 0 to 3, with Undefined at zero as the default value.
 */
namespace BelteDex.JamLogic.Model.Constants;

public enum DmsLightSensorStatus
{
	Undefined = 0,
	Other = 1,
	NoError = 2,
	Fail = 3
}

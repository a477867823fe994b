/*
 * Lamp test setting, numbered 0 to 3, with None as the unset value.
 */
namespace BelteDex.JamLogic.Model.Constants;

public enum TrafficLightLampTestValue {
	None = 0,
	Other = 1,
	NoTest = 2,
	Test = 3
}

/*
 * Lamp fault bits AlwaysOn, AlwaysOff and Overload, which can be combined. None is zero.
 */
namespace BelteDex.JamLogic.Model.Constants;

[Flags]
public enum TrafficLightLampStatus {
	None = 0,
	AlwaysOn = 1,
	AlwaysOff = 2,
	Overload = 4
}

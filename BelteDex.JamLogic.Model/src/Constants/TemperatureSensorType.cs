/*
 * Location of a temperature sensor, with Unknown at 0. The VIP16 constants namespace has an enum
 * with the same name and the same values.
 */
namespace BelteDex.JamLogic.Model.Constants;

public enum TemperatureSensorType {
	Unknown = 0,
	Battery = 1,
	Cabinet = 2
}

/*
 * Sensor fault bits that can be combined. Ok is zero, so test it by equality, because HasFlag(Ok)
 * is true for every value.
 */
namespace BelteDex.JamLogic.Model.Constants;

[Flags]
public enum TemperatureSensorState {
	Ok = 0,
	Short = 1,
	Nc = 2,
	Deactivated = 4,
	Defect = 8
}

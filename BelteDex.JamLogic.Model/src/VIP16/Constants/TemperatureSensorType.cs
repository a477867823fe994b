/*
 * Temperature sensor location, with the same names and values as the enum of the same name in the
 * Model constants namespace.
 */
namespace BelteDex.JamLogic.Model.VIP16.Constants;
public enum TemperatureSensorType {
    Unknown = 0,
    Battery = 1,
    Cabinet = 2,
}

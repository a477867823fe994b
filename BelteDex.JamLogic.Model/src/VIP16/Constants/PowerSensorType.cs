/*
 * Kind of power source for a sensor, numbered 0 to 9, with Unknown as the unset value.
 */
namespace BelteDex.JamLogic.Model.VIP16.Constants;
public enum PowerSensorType {
    Unknown = 0,
    Other = 1,
    Line = 2,
    Generator = 3,
    Solar = 4,
    BatteryUps = 5,
    LedSupply = 6,
    LampSupply = 7,
    Ips = 8,
    Load = 9,
}

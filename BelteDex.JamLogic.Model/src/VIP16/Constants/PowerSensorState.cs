/*
 * Power sensor states, numbered 0 to 5 and then in a separate block from 10 to 12.
 */
namespace BelteDex.JamLogic.Model.VIP16.Constants;
public enum PowerSensorState {
    Ok = 0,
    SensorShort = 1,
    SensorNc = 2,
    Desactived = 3,
    BadValue = 4,
    ExternalPowerSupply = 5,
    Timeout = 10, // 0x0000000A
    NotPresent = 11, // 0x0000000B
    BatteryDepleted = 12, // 0x0000000C
}

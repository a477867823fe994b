/*
 * Sensor type codes with no 0 member. Input (15) is listed before Motor (14), 6 and 13 have no
 * member, and the Tld codes start at 1280.
 */
namespace BelteDex.JamLogic.Model.VIP16.Constants;
public enum SensorType {
    Photocell = 1,
    Humidity = 2,
    Temperature = 3,
    Radar = 4,
    IoInput = 5,
    Power = 7,
    PowerCharger = 8,
    Fan = 9,
    Gps = 10,
    Time = 11,
    StartTime = 12,
    Input = 15,
    Motor = 14,
    TldAlarms = 1280,
    TldInputs = 1281,
    TldLampsStatus = 1282,
    TldRemote = 1360, // 0x00000550
    Dfi = 2560, // 0x00000A00
}

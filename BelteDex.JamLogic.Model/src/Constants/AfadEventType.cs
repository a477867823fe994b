/*
 * Byte-backed event kinds numbered 0 to 7 with no gap; UnitStatus, at zero, is the default value.
 */
namespace BelteDex.JamLogic.Model.Constants;
public enum AfadEventType : byte
{
    [PreserveEnum] UnitStatus = 0,
    [PreserveEnum] ClusterStatus = 1,
    [PreserveEnum] PairingUnit = 2,
    [PreserveEnum] OperatingMode = 3,

    [PreserveEnum] Intrusion = 4,
    [PreserveEnum] Collision = 5,
    [PreserveEnum] Boot = 6,
    [PreserveEnum] ManualAlarm = 7
}

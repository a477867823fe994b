/*
 * Flag set of cluster faults. Ok is zero, meaning no bit is set, and each fault has its own power
 * of two from 1 to 512, so several faults can be combined into one value.
 */
namespace BelteDex.JamLogic.Model.Constants;
[Flags]
public enum AfadClusterStatus
{
    [PreserveEnum] Ok = 0,
    [PreserveEnum] UnitTimeout = 1,
    [PreserveEnum] UnitLampDefect = 2,
    [PreserveEnum] UnitHardwareError = 4,
    [PreserveEnum] UnitLowPower = 8,
    [PreserveEnum] UnitGateBlocked = 16,
    [PreserveEnum] Intrusion = 32,
    [PreserveEnum] Collision = 64,
    [PreserveEnum] GPSError = 128,
    [PreserveEnum] CommVersionError = 256,
    [PreserveEnum] ManualAlarm = 512
}

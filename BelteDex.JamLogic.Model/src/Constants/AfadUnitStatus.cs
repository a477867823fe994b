/*
 * Unit fault flags, one power of two each from 1 to 256; Ok means that no bit is set.
 */
namespace BelteDex.JamLogic.Model.Constants;
[Flags]
public enum AfadUnitStatus
{
    Ok = 0,
    Timeout = 1,
    LampDefect = 2,
    HardwareError = 4,
    PowerError = 8,
    LowPower = 16,
    GateBlocked = 32,
    GPSError = 64,
    CommVersionError = 128,
    StandbyMode = 256
}

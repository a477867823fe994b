/*
 * Reasons a display is off, each one a bit from 1 to 0x80; SignOn, at zero, means that no reason
 * is set.
 */
namespace BelteDex.JamLogic.Model.Constants;
[Flags]
public enum DisplayOffReason
{
    SignOn = 0,
    LowPower = 1,
    SignPositionDown = 2,
    CriticalTemperature = 4,
    Io = 8,
    PixelErrorThreshold = 0x10,
    RtaSignDisabled = 0x20,
    SignDisplaySwitch = 0x40,
    DisplayError = 0x80
}

/*
 * Flags 1 and 2 plus Timeout at 128; bits 4 to 64 have no name.
 */
namespace BelteDex.JamLogic.Model.Constants;

[Flags]
public enum ControllerStatus
{
    Ok = 0,
    BatteryLow = 1,
    B3Detected = 2,
    Timeout = 128
}

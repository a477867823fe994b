/*
 * Codes for why the regulator last reset; the values are sparse, and 0xFF is Unknown.
 */
#nullable disable


namespace BelteDex.JamLogic.Model.VIP16.Regulator;

public enum PicRegResetCause
{
    PowerOn = 0x00,
    BrownOut = 0x01,
    WatchdogTimeOut = 0x04,
    Software = 0x06,
    External = 0x07,
    ConfigWordMismatch = 0x09,
    IllegalOpCode = 0x0E,
    Trap = 0x0F,
    Unknown = 0xFF
}

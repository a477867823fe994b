/*
 * Defines byte codes for regulator calibration modes and battery chemistry choices.
 */
namespace BelteDex.JamLogic.Model.VIP16.Regulator;

public enum PicRegCalibrationMode
{
    Normal = 0x00,
    NoPWM = 0x01,
    FixPWM = 0x02
}

public enum PicRegBatteryChemistry
{
    FloodedOrSealed = 0x00,
    Agm = 0x01,
    Gel = 0x02
}

/*
 * On and flash bits for the red and yellow lamps; Nc, at zero, means no bit is set.
 */
namespace BelteDex.JamLogic.Model.Constants;

[Flags]
public enum AlarmState
{
    Nc = 0x00,
    RedOn = 0x01,
    RedFlash = 0x02,
    YellowOn = 0x04,
    YellowFlash = 0x08
}

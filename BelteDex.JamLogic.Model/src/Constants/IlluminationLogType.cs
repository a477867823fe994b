/*
 * Illumination log series numbered 0 to 3 in declaration order.
 */
namespace BelteDex.JamLogic.Model.Constants
{
    public enum IlluminationLogType
    {
        Mode,
        Photocell,
        Output,
        PhotocellTable,
    }
}

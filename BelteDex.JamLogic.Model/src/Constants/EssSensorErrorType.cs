/*
 * Sensor group of a fault, numbered 0 to 2 by position.
 */
namespace BelteDex.JamLogic.Model.Constants
{
    public enum EssSensorErrorType
    {
        Pavement,
        Surface,
        SubSurface
    }
}

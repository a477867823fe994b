/*
 * Units for logged values 0 to 3; Raw is 0 and the default.
 */
namespace BelteDex.JamLogic.Model.Constants
{
    public enum LogUnit
    {
        Raw = 0,
        Speed,
        Distance,
        Temperature
    }
}

/*
 * Logger state; NoRadar is 0, so an unset value reads as NoRadar.
 */
namespace BelteDex.JamLogic.Model.Constants
{
    public enum RadarLoggerStatus
    {
        NoRadar,
        Ok,
    }
}

/*
 * Speed log series 0 to 4, from WindAvg to Movement.
 */
namespace BelteDex.JamLogic.Model.Constants
{
    public enum SpeedLogType
    {
        WindAvg,
        WindGust,
        Infraction,
        SpeedLimit,
        Movement
    }
}

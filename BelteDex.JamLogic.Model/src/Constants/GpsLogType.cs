/*
 * GPS log series 0 to 4, from Fix through IsManual.
 */
namespace BelteDex.JamLogic.Model.Constants
{
    public enum GpsLogType
    {
        Fix,
        Hdop,
        NumberOfSatellite,
        Accuracy,
        IsManual,
    }
}

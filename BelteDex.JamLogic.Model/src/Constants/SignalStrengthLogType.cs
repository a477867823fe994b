/*
 * Signal strength log series 0 to 3, with Rssi at 0.
 */
namespace BelteDex.JamLogic.Model.Constants
{
    public enum SignalStrengthLogType
    {
        Rssi,
        Rsrp,
        RadioRssi,
        BleRssi,
    }
}

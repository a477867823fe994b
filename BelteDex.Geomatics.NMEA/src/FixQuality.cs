/*
 * Fix quality codes numbered upward from Invalid at 0, with Unknown fixed at 0xFF.
 */
namespace BelteDex.Geomatics.NMEA
{
    public enum FixQuality : byte
    {
        Invalid = 0x00,
        GpsFixSps,
        DGpsFix,
        PpsFix,
        FixedRtk,
        FloatRtk,
        EstimatedDeadReckoning,
        Manual,
        Simulation,
        Unknown = 0xFF
    }
}

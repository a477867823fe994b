/*
 * One satellite from a GSV block; Used becomes true when a GSA sentence in the same batch lists
 * its Id.
 */
namespace BelteDex.Geomatics.NMEA
{
    public class Satellite
    {
        public int Id { get; internal set; }
        public bool Used { get; internal set; }
        public int Prn { get; internal set; }
        public int SignalQuality { get; internal set; }
        public int Azimuth { get; internal set; }
        public int Elevation { get; internal set; }
    }
}

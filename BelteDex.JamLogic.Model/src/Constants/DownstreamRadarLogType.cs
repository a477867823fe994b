/*
 * Radar log series 0 to 5, numbered like the first six RadarLogType members.
 */
namespace BelteDex.JamLogic.Model.Constants
{
    public enum DownstreamRadarLogType
    {
        Speed,
        VehiclesCount,
        Occupancy,
        Gap,
        Headway,
        Speed85
    }
}

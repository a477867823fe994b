/*
 * Radar log series 0 to 7; 0 to 5 match DownstreamRadarLogType, then VehicleClass and LanesUsed.
 */
namespace BelteDex.JamLogic.Model.Constants
{
    public enum RadarLogType
    {
        Speed,
        VehiclesCount,
        Occupancy,
        Gap,
        Headway,
        Speed85,
        VehicleClass,
        LanesUsed
    }
}

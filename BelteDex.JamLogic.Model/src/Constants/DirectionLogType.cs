/*
 * Kinds of directional log, numbered 0 to 3 with no gap.
 */
namespace BelteDex.JamLogic.Model.Constants;
public enum DirectionLogType
{
    WindAvg = 0,
    WindGust = 1,
    Bearing = 2,
    TrafficHeading = 3
}

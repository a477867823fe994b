/*
 * The values are powers of two, so they combine with OR, although no Flags attribute is applied.
 */
namespace BelteDex.JamLogic.Model.Constants;
public enum AlarmOptions
{
    None = 0,
    IsDownstream = 1,
    IsByDirections = 2,
    IsByLanes = 4,
    // The no-speed alert's options.
    NoSpeed = 8,
    Stopped = 16
}

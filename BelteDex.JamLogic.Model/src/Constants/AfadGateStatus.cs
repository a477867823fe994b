/*
 * Gate positions and motions numbered 0 to 5, with Unknown as the default.
 */
namespace BelteDex.JamLogic.Model.Constants;

public enum AfadGateStatus
{
    Unknown = 0,
    Downing = 1,
    Down = 2,
    Upping = 3,
    Up = 4,
    Blocked = 5
}

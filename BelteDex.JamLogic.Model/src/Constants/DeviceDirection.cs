namespace BelteDex.JamLogic.Model.Constants;

/// <summary>
/// Unset is zero. The directions follow as EB 1, WB 2, NB 3, SB 4.
/// </summary>
public enum DeviceDirection
{
    Unset,  //Used for deployed DMS that are not in regulation mode
    EB,
    WB,
    NB,
    SB
}

/*
 * Byte lane directions: EB 1, NB 2, WB 128, and SB 129 as WB's successor.
 */
namespace BelteDex.JamLogic.Model.Constants
{
    public enum LaneDirection : byte
    {
        Unset,
        EB,
        NB,
        WB = 128,
        SB
    }
}

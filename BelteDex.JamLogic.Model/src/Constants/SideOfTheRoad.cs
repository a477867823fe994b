/*
 * Road side 0 to 3; Unset is 0 and OnRoad is 3.
 */
namespace BelteDex.JamLogic.Model.Constants
{
    public enum SideOfTheRoad
    {
        Unset,
        Left,
        Right,
        OnRoad
    }
}

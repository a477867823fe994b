/*
 * Driving side; Right is 0, so an unset value reads as Right.
 */
namespace BelteDex.JamLogic.Model.Constants
{
    public enum DrivingSide
    {
        Right,
        Left,
    }
}

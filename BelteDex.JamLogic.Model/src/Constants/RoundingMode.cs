/*
 * Rounding choices 0 to 2; Floor is 0 and therefore the default.
 */
namespace BelteDex.JamLogic.Model.Constants
{
    public enum RoundingMode
    {
        Floor,
        Round,
        Ceiling
    }
}

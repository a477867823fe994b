/*
 * End modes numbered 0 to 2; Never is 0, so an unset value reads as Never.
 */
namespace BelteDex.JamLogic.Model.Constants
{
    public enum EndMode
    {
        Never,
        After,
        On
    }
}

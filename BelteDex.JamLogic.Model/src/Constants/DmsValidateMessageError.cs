/*
 * Message validation errors numbered 1 to 5, with None at 2; 0 names nothing.
 */
namespace BelteDex.JamLogic.Model.Constants
{
    public enum DmsValidateMessageError
    {
        Other = 1,
        None = 2,
        Beacons = 3,
        PixelService = 4,
        SyntaxMulti = 5
    }
}

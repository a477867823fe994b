/*
 * Pixel test request 1 to 4: as LampTestActivation, plus ClearTable at 4.
 */
namespace BelteDex.JamLogic.Model.Constants
{
    public enum PixelTestActivation
    {
        Other = 1,
        NoTest,
        Test,
        ClearTable
    }
}

/*
 * Names a colour slot: page background, background or foreground.
 */
namespace BelteDex.JamLogic.MultiEngine.Constants
{
    public enum ColorType
    {
        PageBackground, 
        Background, 
        Foreground
    }
}

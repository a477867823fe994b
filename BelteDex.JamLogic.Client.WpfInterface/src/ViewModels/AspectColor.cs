/*
 * Lists the aspect colours red, yellow and green, plus Off.
 */
namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels
{
    public enum AspectColor { Red, Yellow, Green, Off }
}

/*
 * Rain classes 0 to 3; NoRain is 0 and the default.
 */
namespace BelteDex.JamLogic.Model.Constants
{
    public enum RainClass
    {
        NoRain = 0,
        Light,
        Moderate,
        Heavy,
    }
}

/*
 * Byte power sources 0 to 7; AcLine through BatteryUps are 4 to 7, the same numbers as in
 * PowerType.
 */
namespace BelteDex.JamLogic.Model.Constants
{
    public enum PowerSource : byte
    {
        Unknown = 0,
        Other,
        PowerShutdown,
        NoSignPower,
        AcLine,
        Generator,
        Solar,
        BatteryUps,
    }
}

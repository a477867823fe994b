/*
 * Speed unit, with Unknown at zero, so an unset value names no unit.
 */
namespace BelteDex.JamLogic.Model.Constants;

public enum CountrySpeedUnit
{
    Unknown = 0,
    Kph,
    Mph
}

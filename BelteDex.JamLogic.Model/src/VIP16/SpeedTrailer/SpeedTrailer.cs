/*
 * Declares speed units and speed trailer models, each numbered from 0 in order.
 */
namespace BelteDex.JamLogic.Model.VIP16.SpeedTrailer;

public enum SpeedUnits
{
    Mph,
    KmH
}

public enum SpeedTrailerModel
{
    Sp710V,
    Sp715V,
    Sp3248V,
    Sp3264V,
    Unknown
}

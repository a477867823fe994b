/*
 * Precipitation situations 0 to 15: Unset, Other, Unknown and NoPrecipitation, then four kinds
 * with Slight, Moderate and Heavy each.
 */
namespace BelteDex.JamLogic.Model.Constants
{
    public enum PrecipitationSituation
    {
        Unset,
        Other,
        Unknown,
        NoPrecipitation,
        /// <summary>
        /// From 4 on each kind takes three numbers, so (value − 4) % 3 gives 0, 1 or 2 for Slight,
        /// Moderate, Heavy; RainModerate, 11, gives 1.
        /// </summary>
        UnidentifiedSlight,
        UnidentifiedModerate,
        UnidentifiedHeavy,
        SnowSlight,
        SnowModerate,
        SnowHeavy,
        RainSlight,
        RainModerate,
        RainHeavy,
        FrozenPrecipitationSlight,
        FrozenPrecipitationModerate,
        FrozenPrecipitationHeavy
    }
}

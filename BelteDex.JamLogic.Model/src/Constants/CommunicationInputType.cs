/*
 * Kinds of external input source, numbered 0 to 21 with no gap, with Unknown at zero as the
 * default. Each value is written out, so declaration order does not affect the numbers.
 */
namespace BelteDex.JamLogic.Model.Constants;

public enum CommunicationInputType
{
    Unknown = 0,
    MnDot = 1,
    Vermont = 2,
    Navteq = 3,
    BluFax = 4,
    BlueToad = 5,
    Inrix = 6,
    Cruncher = 7,
    Iteris = 8,
    Celint = 9,
    TomTom = 10,
    UkNtis = 11,
    Morr = 12,
    Here = 13,
    Photoradar = 14,
    AmecWeather = 15,
    Propellerhead = 16,
    Trafficbuzz = 17,
    DelawareTmc = 18,
    WZDx = 19,
    PiLitRadar = 20,
    NCCloudsApi = 21
}

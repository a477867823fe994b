/*
 * Daylight-saving modes numbered 1 to 6; zero has no name.
 */
namespace BelteDex.JamLogic.Model.Constants;
public enum DaylightSavings
{
    OtherDst = 1,
    DisableDst,
    EnableUsDst,
    EnableEuropeDst,
    EnableAustraliaDst,
    EnableTasmaniaDst
}

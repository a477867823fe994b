/*
 * Percentage log series numbered 0 to 3 by position.
 */
namespace BelteDex.JamLogic.Model.Constants
{
    public enum PercentageLogType
    {
        ChemicalFactor,
        ChemicalPercent,
        IcePercent,
        RelativeHumidity
    }
}

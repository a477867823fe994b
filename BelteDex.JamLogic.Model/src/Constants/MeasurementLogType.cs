/*
 * Measurement log series 0 to 3; Reserved holds number 2.
 */
namespace BelteDex.JamLogic.Model.Constants
{
    public enum MeasurementLogType
    {
        ChemicalDepth,
        WaterLevel,
        Reserved,
        PrecipitationAccumulation
    }
}

/*
 * Aggregation kinds 0 to 4; None, 0, is the default.
 */
namespace BelteDex.JamLogic.Model.Constants
{
    public enum MathAggregateType
    {
        None,
        Average,
        Sum,
        Minimum,
        Maximum
    }
}

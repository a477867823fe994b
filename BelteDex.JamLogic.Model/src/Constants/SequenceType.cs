/*
 * Sequence kinds 0 to 8; Detector1 to Detector4 are 1 to 4, so each number equals its detector
 * number.
 */
namespace BelteDex.JamLogic.Model.Constants
{
    public enum SequenceType
    {
        Normal,
        Detector1,
        Detector2,
        Detector3,
        Detector4,
        Emergency,
        Manual,
        StepByStep,
        Pedestrian
    }
}

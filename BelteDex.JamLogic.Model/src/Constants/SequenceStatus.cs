/*
 * Sequence validity: Invalid 1, Valid 2; 0 has no member.
 */
namespace BelteDex.JamLogic.Model.Constants
{
    public enum SequenceStatus
    {
        Invalid = 1,
        Valid
    }
}

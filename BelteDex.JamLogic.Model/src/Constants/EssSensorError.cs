/*
 * Byte-sized sensor faults: Unset 0, Other 1, None 2, then fault kinds 3 to 6.
 */
namespace BelteDex.JamLogic.Model.Constants
{
    public enum EssSensorError : byte
    {
        Unset = 0,
        Other,
        None,
        NoResponse,
        CutCable,
        ShortCircuit,
        DirtyLens,
    }
}

/*
 * Byte-backed display state: Off is 0, On is 1 and Error is 2.
 */
namespace BelteDex.JamLogic.Model.Constants;

public enum DadDisplayMode : byte
{
    Off = 0,
    On = 1,
    Error = 2
}

/*
 * Byte-backed event kinds numbered 0 to 2, with Boot as the default value.
 */
namespace BelteDex.JamLogic.Model.Constants;

public enum DadEventType : byte
{
    Boot = 0,
    UnitStatus = 1,
    GetStatus = 2
}

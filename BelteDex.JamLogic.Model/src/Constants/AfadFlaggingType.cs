/*
 * Byte-backed flagging modes numbered 0 to 5, with None at zero as the default value.
 */
namespace BelteDex.JamLogic.Model.Constants;
public enum AfadFlaggingType : byte
{
    [PreserveEnum] None = 0,
    [PreserveEnum] SoloSync = 1,
    [PreserveEnum] DuoSync = 2,
    [PreserveEnum] SoloASync1 = 3,
    [PreserveEnum] SoloASync2 = 4,
    [PreserveEnum] DuoASync = 5
}

/*
 * Normal modes numbered 1 to 4, followed by the clear commands at 65534 and 65535.
 */
namespace BelteDex.JamLogic.Model.Constants;
public enum DmsMemoryMgmt
{
    Other = 1,
    Normal,
    ClearChangeableMessages,
    ClearVolatileMessages,
    ClearGraphics = 65534,
    ClearPermanentMessages = 65535
}

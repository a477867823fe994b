/*
 * Assigns one-byte codes to device zones, with 0 meaning Undefined.
 */
namespace BelteDex.JamLogic.Model.VIP16.Constants;

public enum Zone
{
    Undefined = 0x00,
    Cabinet = 0x01,
    Ambient = 0x02,
    SignHousing = 0x03,
    SecondaryCabinet = 0x04,
    BatteryCabinet = 0x05,
    Lantern = 0x06
}

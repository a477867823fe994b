/*
 * Fix status values: GLL and RMC map 'A' to Active and 'V' to Void.
 */
namespace BelteDex.Geomatics.NMEA
{
    public enum DataType : byte
    {
        Undefined = 0x00,
        Active = 0x01,
        Void = 0x02
    }
}

/*
 * Selection mode from GSA field 0: 'A' gives Auto, 'M' gives Manual, anything else Undefined.
 */
namespace BelteDex.Geomatics.NMEA
{
    public enum ManualAutoMode : byte
    {
        Undefined = 0x00,
        Auto = 0x01,
        Manual = 0x02
    }
}

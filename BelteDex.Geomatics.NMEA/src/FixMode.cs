/*
 * Fix dimension, taken from the GSA fix field by a direct numeric cast.
 */
namespace BelteDex.Geomatics.NMEA
{
    public enum FixMode : byte
    {
        Undefined = 0x00,
        NoFix = 0x01,
        F2D = 0x02,
        F3D = 0x03
    }
}

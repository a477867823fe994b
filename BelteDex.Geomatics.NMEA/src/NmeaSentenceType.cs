/*
 * Sentence kinds recognized by GetSentenceType; Unknown marks commands outside that set.
 */
namespace BelteDex.Geomatics.NMEA
{
    public enum NmeaSentenceType
    {
        Unknown = 0,
        Gpgga = 700,
        Gpgll = 705,
        Gpgsa = 715,
        Gpgsv = 725,
        Gprmc = 1820,
        Gpvtg = 2170,
        Gpzda = 2610
    }
}

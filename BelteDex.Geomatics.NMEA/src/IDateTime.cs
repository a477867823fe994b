using System;

namespace BelteDex.Geomatics.NMEA
{
    /// <summary>
    /// DateTime is the time as sent. UtcDateTime is that time with TimeZone subtracted.
    /// </summary>
    public interface IDateTime
    {
        DateTime DateTime { get; }
        DateTime UtcDateTime { get; }
        TimeSpan TimeZone { get; }
    }
}

using System;

namespace BelteDex.Geomatics.NMEA
{
    /// <summary>
    /// UtcDateTime is the time as sent, which NMEA gives in UTC. DateTime is the local time, that
    /// time with TimeZone added.
    /// </summary>
    public interface IDateTime
    {
        DateTime DateTime { get; }
        DateTime UtcDateTime { get; }
        TimeSpan TimeZone { get; }
    }
}

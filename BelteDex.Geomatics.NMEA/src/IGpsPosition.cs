/*
 * Common position view; NmeaSentences.GetBestPosition chooses only among implementers whose
 * IsGpsPositionValid is true.
 */
using System;

namespace BelteDex.Geomatics.NMEA
{
    public interface IGpsPosition
    {
        double Latitude { get; }
        double Longitude { get; }
        TimeSpan Time { get; }
        bool IsGpsPositionValid { get; }
    }
}

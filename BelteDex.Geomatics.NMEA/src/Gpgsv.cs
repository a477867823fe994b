/*
 * Decodes one GSV sentence: its place in a multi-message series, the satellites-in-view count, and
 * up to four satellite blocks of id, elevation, azimuth and signal quality. Each message is
 * decoded on its own, and series are not reassembled here. NmeaEncoding.FinalCalculation later
 * marks the resulting Satellite objects as Used when a GSA sentence lists their id.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace BelteDex.Geomatics.NMEA
{
    public class Gpgsv : NmeaSentence
    {
        internal Gpgsv()
        {
            TotalNumberOfMessages = 0;
            MessageNumber = 0;
            NumberOfSatelliteInView = 0;
            Satellites = null;
        }

        public byte TotalNumberOfMessages { get; private set; }
        public byte MessageNumber { get; private set; }
        public byte NumberOfSatelliteInView { get; private set; }
        public Satellite[] Satellites { get; private set; }

        public override NmeaSentenceType SentenceType
        {
            get { return NmeaSentenceType.Gpgsv; }
        }

        public static Gpgsv Decode(string data)
        {
            var g = new Gpgsv();
            try
            {
                var p = data.Split(',');
                // The total must be 1 to 8. Out-of-range values set Exception and return early,
                // leaving Satellites null. A value above 255 makes Convert.ToByte throw, and that
                // is caught below.
                g.TotalNumberOfMessages = Convert.ToByte(p[0], CultureInfo.InvariantCulture);
                if (g.TotalNumberOfMessages > 8 || g.TotalNumberOfMessages <= 0)
                {
                    g.Exception = new InvalidDataException(string.Format("Invalid Total Number Of Messages: {0}", g.TotalNumberOfMessages));
                    return g;
                }

                // Message numbers above 9 are rejected the same way, also leaving Satellites null.
                g.MessageNumber = Convert.ToByte(p[1], CultureInfo.InvariantCulture);
                if (g.MessageNumber > 9)
                {
                    g.Exception = new InvalidDataException(string.Format("Invalid Total Number Of Messages: {0}", g.TotalNumberOfMessages));
                    return g;
                }

                g.NumberOfSatelliteInView = Convert.ToByte(p[2], CultureInfo.InvariantCulture);
                var sat = new List<Satellite>();
                // Block x uses fields 3+4x to 6+4x. The loop takes at most four blocks and stops
                // once p.Length is below 4(x+1)+2. With 11 fields, x = 2 needs 14, so only two
                // blocks are read.
                for (int x = 0; x < 4 && p.Length >= ((x + 1) * 4) + 2; x++)
                {
                    // A blank id marks an empty slot, and its block is skipped. A non-blank id
                    // with a blank elevation or azimuth throws. A blank quality (a satellite in
                    // view but not tracked) leaves 0.
                    if (!string.IsNullOrWhiteSpace(p[3 + (x * 4)]))
                    {
                        var s = new Satellite
                                 {
                                     Id = Convert.ToInt32(p[3 + (x * 4)], CultureInfo.InvariantCulture),
                                     Elevation = Convert.ToInt32(p[4 + (x * 4)], CultureInfo.InvariantCulture),
                                     Azimuth = Convert.ToInt32(p[5 + (x * 4)], CultureInfo.InvariantCulture),
                                     SignalQuality = string.IsNullOrWhiteSpace(p[6 + (x * 4)]) ? 0 : Convert.ToInt32(p[6 + (x * 4)], CultureInfo.InvariantCulture)
                                 };
                        sat.Add(s);
                    }
                }

                // Skipped slots shorten the array and never leave null entries.
                g.Satellites = sat.ToArray();
            }
            catch (Exception ex)
            {
                g.Exception = ex;
            }

            return g;
        }
    }
}

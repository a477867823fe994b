using System;
using System.Globalization;

namespace BelteDex.Geomatics.NMEA
{
    /// <summary>
    /// ZDA body: hhmmss with optional fraction, day, month, four-digit year, then local zone hours
    /// and minutes.
    /// </summary>
    public class Gpzda : NmeaSentence, IDateTime
    {

        public DateTime DateTime { get; private set; }
        public DateTime UtcDateTime { get; private set; }
        public TimeSpan TimeZone { get; private set; }

        internal Gpzda()
        {
            TimeZone = TimeSpan.Zero;
            UtcDateTime = DateTime.MinValue;
            DateTime = DateTime.MinValue;
        }

        public override NmeaSentenceType SentenceType
        {
            get { return NmeaSentenceType.Gpzda; }
        }

        public static Gpzda Decode(string data)
        {
            var g = new Gpzda();
            try
            {
                var p = data.Split(',');
                var hh = Convert.ToInt32(p[0].Substring(0, 2), CultureInfo.InvariantCulture);
                var mm = Convert.ToInt32(p[0].Substring(2, 2), CultureInfo.InvariantCulture);
                var ss = Convert.ToInt32(p[0].Substring(4, 2), CultureInfo.InvariantCulture);
                var ms = 0;
                // The digits after index 7 are the fraction of a second, read to the millisecond,
                // so "123519.5" and "123519.50" both give 500 ms.
                if (p[0].Length>7)
                {
                    ms=Convert.ToInt32(p[0].Substring(7).PadRight(3, '0').Substring(0, 3), CultureInfo.InvariantCulture);
                }
                var day = Convert.ToInt32(p[1], CultureInfo.InvariantCulture);
                var month = Convert.ToInt32(p[2], CultureInfo.InvariantCulture);
                var year = Convert.ToInt32(p[3], CultureInfo.InvariantCulture);

                // The time is sent in UTC. The zone is applied only when both zone fields are
                // present; otherwise the local time is taken as UTC.
                if (!string.IsNullOrWhiteSpace(p[4]) && !string.IsNullOrWhiteSpace(p[5]))
                {
                    var zoneHours = Convert.ToInt32(p[4], CultureInfo.InvariantCulture);
                    var zoneMinutes = Convert.ToInt32(p[5], CultureInfo.InvariantCulture);

                    g.TimeZone = new TimeSpan(zoneHours, zoneMinutes, 0);
                    g.UtcDateTime = new DateTime(year, month, day, hh, mm, ss, ms, DateTimeKind.Utc);
                    // The local time is UTC plus the offset. For example, 12:00 UTC with zone hours 2
                    // gives 14:00 local.
                    g.DateTime = DateTime.SpecifyKind(g.UtcDateTime.Add(g.TimeZone), DateTimeKind.Unspecified);
                }
                else
                {
                    g.DateTime = new DateTime(year, month, day, hh, mm, ss, ms, DateTimeKind.Utc);
                    g.UtcDateTime = g.DateTime;
                }
            }
            catch (Exception ex)
            {
                g.Exception = ex;
            }

            return g;
        }
    }
}

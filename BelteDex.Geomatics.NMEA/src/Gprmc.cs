/*
 * Decodes an RMC sentence into a UTC date and time, a status, a signed position, speed, track
 * angle and a signed magnetic variation. It serves both as a position through IGpsPosition and as
 * a date source through IDateTime, and NmeaSentences prefers it over other position sentences.
 * Parse failures are stored in Exception, and fields decoded before the failure keep their values.
 */
using System;
using System.Globalization;

namespace BelteDex.Geomatics.NMEA
{
    public class Gprmc : NmeaSentence, IGpsPosition, IDateTime
    {
        /// <summary>
        /// Holds default(DateTime) until the date field parses, since the constructor does not set
        /// it.
        /// </summary>
        public DateTime DateTime { get; private set; }
        public double MagneticVariation { get; private set; }
        public double Speed { get; private set; }
        public double TrackAngle { get; private set; }
        public DataType DataType { get; private set; }
        public double Latitude { get; private set; }
        public double Longitude { get; private set; }

        internal Gprmc()
        {
            Longitude = 0.0;
            Latitude = 0.0;
            DataType = DataType.Undefined;
            TrackAngle = 0.0;
            Speed = 0.0;
            MagneticVariation = 0.0;
        }

        public override NmeaSentenceType SentenceType
        {
            get { return NmeaSentenceType.Gprmc; }
        }

        /// <summary>
        /// Field order after the command: hhmmss, status, lat, N/S, lon, E/W, speed, track, ddmmyy,
        /// variation, E/W.
        /// </summary>
        public static Gprmc Decode(string data)
        {
            var g = new Gprmc();
            try
            {
                var p = data.Split(',');
                // The time is parsed first but is combined with the date only after both parse.
                // Fractional seconds are ignored.
                var hh = Convert.ToInt32(p[0].Substring(0, 2), CultureInfo.InvariantCulture);
                var mm = Convert.ToInt32(p[0].Substring(2, 2), CultureInfo.InvariantCulture);
                var ss = Convert.ToInt32(p[0].Substring(4, 2), CultureInfo.InvariantCulture);

                switch (Convert.ToChar(p[1], CultureInfo.InvariantCulture))
                {
                    case 'A':
                        g.DataType = DataType.Active;
                        break;
                    case 'V':
                        g.DataType = DataType.Void;
                        break;
                }

                g.Latitude = NmeaEncoding.DdmmssToDoubleDegrees(p[2]);
                if (Convert.ToChar(p[3], CultureInfo.InvariantCulture) == 'S')
                    g.Latitude *= -1;

                g.Longitude = NmeaEncoding.DdmmssToDoubleDegrees(p[4]);
                if (Convert.ToChar(p[5], CultureInfo.InvariantCulture) == 'W')
                    g.Longitude *= -1;

                // Speed and track have no blank check. An empty field throws, which sets Exception
                // and makes IsGpsPositionValid false even though the position was already read.
                g.Speed = Convert.ToDouble(p[6], CultureInfo.InvariantCulture);
                g.TrackAngle = Convert.ToDouble(p[7], CultureInfo.InvariantCulture);

                var day = Convert.ToInt32(p[8].Substring(0, 2), CultureInfo.InvariantCulture);
                var month = Convert.ToInt32(p[8].Substring(2, 2), CultureInfo.InvariantCulture);
                // The two-digit year is offset by 2000.
                var year = Convert.ToInt32(p[8].Substring(4, 2), CultureInfo.InvariantCulture) + 2000;
                // An impossible day, month or time makes this constructor throw, and the throw is
                // caught below.
                g.DateTime = new DateTime(year, month, day, hh, mm, ss, DateTimeKind.Utc);

                // A blank variation field, as most receivers send, leaves 0.
                if (!string.IsNullOrWhiteSpace(p[9]))
                {
                    g.MagneticVariation = Convert.ToDouble(p[9], CultureInfo.InvariantCulture);
                    // Only 'W' makes the variation negative. A blank direction after a nonblank
                    // value throws.
                    if (Convert.ToChar(p[10], CultureInfo.InvariantCulture) == 'W')
                        g.MagneticVariation *= -1;
                }
            }
            catch (Exception ex)
            {
                g.Exception = ex;
            }

            return g;
        }

        /// <summary>
        /// Applies the same checks as Gpgll: no Exception, a checksum present and matching, Active
        /// status, and both coordinates nonzero.
        /// </summary>
        public bool IsGpsPositionValid
        {
            get
            {
                if (Exception != null) return false;
                if (!IsChecksumValid.HasValue) return false;
                if (IsChecksumValid.Value != true) return false;
                if (DataType != DataType.Active) return false;
                if (Math.Abs(Latitude) <= double.Epsilon) return false;
                return Math.Abs(Longitude) > double.Epsilon;
            }
        }

        #region IDateTime Members

        /// <summary>
        /// The RMC time is UTC, so the UTC and local views are the same value and TimeZone is zero.
        /// </summary>
        public DateTime UtcDateTime
        {
            get { return DateTime; }
        }

        public TimeSpan TimeZone
        {
            get { return TimeSpan.Zero; }
        }

        /// <summary>
        /// Time of day from the combined DateTime, which also satisfies IGpsPosition.Time.
        /// </summary>
        public TimeSpan Time
        {
            get { return DateTime.TimeOfDay; }
        }

        #endregion
    }
}

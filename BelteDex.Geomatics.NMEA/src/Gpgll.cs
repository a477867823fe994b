/*
 * Decodes the comma fields of a GLL sentence into a signed latitude and longitude, a time of day
 * and an Active/Void status. Decode never throws: any parse failure is stored in Exception, and
 * fields read before the failure keep their values. IsGpsPositionValid then combines that
 * Exception, the checksum flag set by NmeaEncoding.Decode, the status and nonzero coordinates.
 */
using System;
using System.Globalization;

namespace BelteDex.Geomatics.NMEA
{
    public class Gpgll : NmeaSentence, IGpsPosition
    {
        public DataType DataType { get; private set; }
        public double Latitude { get; private set; }
        public double Longitude { get; private set; }
        public TimeSpan Time { get; private set; }

        internal Gpgll()
        {
            DataType = DataType.Undefined;
            Latitude = 0.0;
            Longitude = 0.0;
            Time = TimeSpan.Zero;
        }

        public override NmeaSentenceType SentenceType
        {
            get { return NmeaSentenceType.Gpgll; }
        }

        /// <summary>
        /// Expects the fields after the command in this order: lat, N/S, lon, E/W, hhmmss, status.
        /// Convert.ToChar needs exactly one character, so a blank hemisphere field throws and is
        /// caught below.
        /// </summary>
        public static Gpgll Decode(string data)
        {
            var g = new Gpgll();
            try
            {
                var p = data.Split(',');
                g.Latitude = NmeaEncoding.DdmmssToDoubleDegrees(p[0]);
                if (Convert.ToChar(p[1], CultureInfo.InvariantCulture) == 'S')
                    g.Latitude *= -1;

                g.Longitude = NmeaEncoding.DdmmssToDoubleDegrees(p[2]);
                if (Convert.ToChar(p[3], CultureInfo.InvariantCulture) == 'W')
                    g.Longitude *= -1;

                // Only the first six time characters are read, so any fractional seconds are
                // ignored.
                var hh = Convert.ToInt32(p[4].Substring(0, 2), CultureInfo.InvariantCulture);
                var mm = Convert.ToInt32(p[4].Substring(2, 2), CultureInfo.InvariantCulture);
                var ss = Convert.ToInt32(p[4].Substring(4, 2), CultureInfo.InvariantCulture);

                g.Time = new TimeSpan(hh, mm, ss);
                // A status other than 'A' or 'V' leaves DataType Undefined, which fails the
                // validity check.
                switch (Convert.ToChar(p[5], CultureInfo.InvariantCulture))
                {
                    case 'A':
                        g.DataType = DataType.Active;
                        break;
                    case 'V':
                        g.DataType = DataType.Void;
                        break;
                }
            }
            catch (Exception ex)
            {
                g.Exception = ex;
            }

            return g;
        }

        public bool IsGpsPositionValid
        {
            get
            {
                if (Exception != null) return false;
                // A sentence ended by a carriage return with no '*' has no checksum and is never
                // valid.
                if (!IsChecksumValid.HasValue) return false;
                if (IsChecksumValid.Value != true) return false;
                if (DataType != DataType.Active) return false;
                // A coordinate of exactly zero counts as no fix, so a position on the equator or
                // prime meridian is rejected.
                if (Math.Abs(Latitude) <= double.Epsilon) return false;
                return Math.Abs(Longitude) > double.Epsilon;
            }
        }
    }
}

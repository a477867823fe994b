/*
 * Decodes a GGA body into time, position, fix quality and accuracy fields, and reports through
 * IsGpsPositionValid whether the result is usable as a position. Decode does not throw on bad
 * input. The first failure is stored in Exception and ends decoding, so fields parsed before it
 * keep their values and the rest keep the constructor's defaults. IsGpsPositionValid combines that
 * stored exception with the base class's checksum flag, the fix quality and the coordinates.
 */
using System;
using System.Globalization;

namespace BelteDex.Geomatics.NMEA
{
    /// <summary>
    /// Decodes the body of a GGA sentence, which is the text after the type and its comma. Field 0
    /// is time, 1 latitude, 3 longitude, 5 fix quality, 6 satellites in use, 7 HDOP, 8 altitude,
    /// 10 geoid separation, 12 DGPS age and 13 DGPS station. The DGPS fields are normally blank.
    /// </summary>
    public class Gpgga : NmeaSentence, IGpsPosition
    {
        public double Latitude { get; private set; }
        public double Longitude { get; private set; }
        public TimeSpan Time { get; private set; }
        public FixQuality FixQuality { get; private set; }
        public int NumberOfSatellites { get; private set; }
        public double Hdop { get; private set; }
        public double Altitude { get; private set; }
        public double GeoidSeparation { get; private set; }
        public double? DgpsAge { get; private set; }
        public string DgpsStationId { get; private set; }

        /// <summary>
        /// Instances come from Decode. An Unknown fix and a zero position make an undecoded
        /// sentence invalid, and the two DGPS fields stay null.
        /// </summary>
        internal Gpgga()
        {
            Latitude = 0.0;
            Longitude = 0.0;
            Time = TimeSpan.Zero;
            FixQuality = FixQuality.Unknown;
            NumberOfSatellites = 0;
            Hdop = 0.0;
            Altitude = 0.0;
            GeoidSeparation = 0.0;
        }

        public override NmeaSentenceType SentenceType
        {
            get { return NmeaSentenceType.Gpgga; }
        }

        public static Gpgga Decode(string data)
        {
            var g = new Gpgga();
            try
            {
                // Split keeps empty fields, so each index stays at its field's position. A null
                // body fails here and is caught below.
                var p = data.Split(',');
                // Only the first six characters are read, so "123519.00" gives 12:35:19 with the
                // fraction dropped. A shorter time field throws.
                var hh = Convert.ToInt32(p[0].Substring(0, 2), CultureInfo.InvariantCulture);
                var mm = Convert.ToInt32(p[0].Substring(2, 2), CultureInfo.InvariantCulture);
                var ss = Convert.ToInt32(p[0].Substring(4, 2), CultureInfo.InvariantCulture);
                g.Time = new TimeSpan(hh, mm, ss);

                g.Latitude = NmeaEncoding.DdmmssToDoubleDegrees(p[1]);
                // Convert.ToChar requires exactly one character, so a blank hemisphere ends
                // decoding here. Any letter other than S keeps the sign positive.
                if (Convert.ToChar(p[2], CultureInfo.InvariantCulture) == 'S')
                    g.Latitude *= -1;

                g.Longitude = NmeaEncoding.DdmmssToDoubleDegrees(p[3]);
                if (Convert.ToChar(p[4], CultureInfo.InvariantCulture) == 'W')
                    g.Longitude *= -1;

                // The cast does not check the byte against defined FixQuality values. A blank
                // field, or a value above 255, throws.
                g.FixQuality = (FixQuality)Convert.ToByte(p[5], CultureInfo.InvariantCulture);
                g.NumberOfSatellites = Convert.ToInt32(p[6], CultureInfo.InvariantCulture);
                g.Hdop = Convert.ToDouble(p[7], CultureInfo.InvariantCulture);
                g.Altitude = Convert.ToDouble(p[8], CultureInfo.InvariantCulture);
                // Fields 9 and 11 hold units and are not read.
                g.GeoidSeparation = Convert.ToDouble(p[10], CultureInfo.InvariantCulture);

                // The DGPS fields are blank unless a differential fix is in use.
                if (p.Length > 12 && p[12].Length > 0)
                    g.DgpsAge = Convert.ToDouble(p[12], CultureInfo.InvariantCulture);
                // The length checks let a body that ends before the DGPS fields decode without
                // error.
                if (p.Length > 13 && p[13].Length > 0)
                    g.DgpsStationId = p[13];
            }
            catch (Exception ex)
            {
                // For example, if the time parsed but the latitude failed, Time keeps its decoded
                // value.
                g.Exception = ex;
            }

            return g;
        }

        public bool IsGpsPositionValid
        {
            get
            {
                if (Exception != null) return false;
                // A checksum that was never checked (null) counts as invalid, just as a failed one
                // does.
                if (!IsChecksumValid.HasValue) return false;
                if (IsChecksumValid.Value != true) return false;
                if (FixQuality == FixQuality.Invalid || FixQuality == FixQuality.Unknown) return false;
                // A latitude or longitude of exactly zero, the constructor's default, counts as no
                // position.
                if (Math.Abs(Latitude) <= double.Epsilon) return false;
                return Math.Abs(Longitude) > double.Epsilon;
            }
        }
    }
}

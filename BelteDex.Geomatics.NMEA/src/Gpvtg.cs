/*
 * Decodes a VTG sentence into true and magnetic track and ground speed in knots and km/h. Values
 * come from fields 0, 2, 4 and 6, and the unit-letter fields between them are not read. It
 * implements neither position nor date interface, so the NmeaSentences helpers never select it.
 * Failures go to Exception.
 */
using System;
using System.Globalization;

namespace BelteDex.Geomatics.NMEA
{
    public class Gpvtg : NmeaSentence
    {
        public double TrueTrack { get; private set; }
        public double MagneticTrack { get; private set; }
        public double GroundSpeedKnots { get; private set; }
        public double GroundSpeedKmh { get; private set; }

        public static Gpvtg Decode(string data)
        {
            var g = new Gpvtg();
            try
            {
                var p = data.Split(',');
                // A blank true or magnetic track leaves 0. The two speeds have no such guard, so
                // a blank one sets Exception.
                if (!string.IsNullOrWhiteSpace(p[0]))
                {
                    g.TrueTrack = Convert.ToDouble(p[0], CultureInfo.InvariantCulture);
                }

                if (!string.IsNullOrWhiteSpace(p[2]))
                {
                    g.MagneticTrack = Convert.ToDouble(p[2], CultureInfo.InvariantCulture);
                }

                // Field 4 holds knots and field 6 holds km/h. The two values are stored separately
                // and never cross-checked.
                g.GroundSpeedKnots = Convert.ToDouble(p[4], CultureInfo.InvariantCulture);
                g.GroundSpeedKmh = Convert.ToDouble(p[6], CultureInfo.InvariantCulture);
            }
            catch (Exception ex)
            {
                g.Exception = ex;
            }

            return g;
        }

        internal Gpvtg()
        {
            TrueTrack = 0.0;
            MagneticTrack = 0.0;
            GroundSpeedKnots = 0.0;
            GroundSpeedKmh = 0.0;
        }

        public override NmeaSentenceType SentenceType
        {
            get { return NmeaSentenceType.Gpvtg; }
        }
    }
}

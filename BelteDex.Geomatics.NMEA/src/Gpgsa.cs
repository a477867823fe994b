/*
 * Decodes a GSA sentence into the selection mode, the fix dimension, up to twelve satellite ids
 * and the three dilution-of-precision values. NmeaEncoding.FinalCalculation later matches these
 * ids against GSV satellites to set their Used flag. Parse failures are stored in Exception rather
 * than thrown.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace BelteDex.Geomatics.NMEA
{
    public class Gpgsa : NmeaSentence
    {
        public FixMode FixMode { get; private set; }
        public int[] Satellites { get; private set; }
        public double Pdop { get; private set; }
        public double Hdop { get; private set; }
        public double Vdop { get; private set; }
        public ManualAutoMode Mode2Dvs3D { get; private set; }

        internal Gpgsa()
        {
            FixMode = FixMode.Undefined;
            Satellites = null;
            Pdop = 0.0;
            Hdop = 0.0;
            Vdop = 0.0;
            Mode2Dvs3D = ManualAutoMode.Undefined;
        }

        public override NmeaSentenceType SentenceType
        {
            get { return NmeaSentenceType.Gpgsa; }
        }

        public static Gpgsa Decode(string data)
        {
            var g = new Gpgsa();
            try
            {
                var p = data.Split(',');
                // 'A' and 'M' map to Auto and Manual. Any other character leaves Undefined, and a
                // blank field throws.
                switch (Convert.ToChar(p[0], CultureInfo.InvariantCulture))
                {
                    case 'A':
                        g.Mode2Dvs3D = ManualAutoMode.Auto;
                        break;
                    case 'M':
                        g.Mode2Dvs3D = ManualAutoMode.Manual;
                        break;
                }

                // The number is cast straight to FixMode, so 1, 2 and 3 give NoFix, F2D and F3D,
                // and other values pass through unnamed.
                g.FixMode = (FixMode)Convert.ToByte(p[1], CultureInfo.InvariantCulture);

                var sat = new List<int>();
                // Fields 2 to 13 are the twelve id slots. Blank or non-numeric slots fail TryParse
                // and are skipped, so slots "05", "" and "12" contribute 5 and 12.
                for (int x = 2; x <= 13; x++)
                {
                    int s;
                    if (int.TryParse(p[x], out s) && s != -1)
                        sat.Add(s);
                }

                // With fewer than 14 fields the loop throws first, so Satellites stays null.
                // FinalCalculation checks for that null.
                g.Satellites = sat.ToArray();

                // PDOP, HDOP and VDOP follow in fields 14 to 16.
                g.Pdop = Convert.ToDouble(p[14], CultureInfo.InvariantCulture);
                g.Hdop = Convert.ToDouble(p[15], CultureInfo.InvariantCulture);
                g.Vdop = Convert.ToDouble(p[16], CultureInfo.InvariantCulture);
            }
            catch (Exception ex)
            {
                g.Exception = ex;
            }

            return g;
        }
    }
}

/*
 * Read-only list returned by NmeaEncoding.Decode, with helpers that each pick one sentence by type
 * preference and input order.
 */
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;

namespace BelteDex.Geomatics.NMEA
{
    public class NmeaSentences : ReadOnlyCollection<NmeaSentence>
    {
        internal NmeaSentences(IList<NmeaSentence> list)
            : base(list)
        {

        }

        /// <summary>
        /// Only positions with IsGpsPositionValid qualify. RMC beats GGA, which beats any other
        /// type, and within a type the first in input order wins. Returns null when none qualify.
        /// </summary>
        public IGpsPosition GetBestPosition()
        {
            var gpsResult = this.OfType<IGpsPosition>().Where(T => T.IsGpsPositionValid).ToArray();
            var best = gpsResult.FirstOrDefault(T => T is Gprmc);
            if (best != null)
                return best;

            best = gpsResult.FirstOrDefault(T => T is Gpgga);
            if (best != null)
                return best;

            return gpsResult.FirstOrDefault();
        }

        public IDateTime GetBestDateTime()
        {
            // Prefers ZDA, else takes the first date source in input order. No validity filter is
            // applied here, so a sentence with Exception set can be returned. Returns null when
            // there is none.
            var dtResult = this.OfType<IDateTime>().ToArray();
            var best = dtResult.FirstOrDefault(T => T is Gpzda);
            if (best != null)
                return best;

            return dtResult.FirstOrDefault();
        }
    }
}

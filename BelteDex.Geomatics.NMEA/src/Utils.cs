using System;

namespace BelteDex.Geomatics
{
    /// <summary>
    /// Great-circle helpers on a spherical earth; positions are in degrees, negative for south and
    /// west.
    /// </summary>
    public static class Utils
    {
        private const double EarthRadiusKm = 6371.0;

        private static double ToRadians(double degrees) => degrees * Math.PI / 180.0;

        /// <summary>
        /// Haversine distance in kilometres between two positions.
        /// </summary>
        public static double DistanceTo(double lat1, double lon1, double lat2, double lon2)
        {
            var dLat = ToRadians(lat2 - lat1);
            var dLon = ToRadians(lon2 - lon1);
            var a = Math.Sin(dLat / 2) * Math.Sin(dLat / 2)
                    + Math.Cos(ToRadians(lat1)) * Math.Cos(ToRadians(lat2)) * Math.Sin(dLon / 2) * Math.Sin(dLon / 2);
            return EarthRadiusKm * 2 * Math.Atan2(Math.Sqrt(a), Math.Sqrt(1 - a));
        }

        /// <summary>
        /// Initial bearing from the first position towards the second, in compass degrees
        /// (0 = north, 90 = east), in the range [0, 360).
        /// </summary>
        public static double BearingTo(double lat1, double lon1, double lat2, double lon2)
        {
            var phi1 = ToRadians(lat1);
            var phi2 = ToRadians(lat2);
            var dLon = ToRadians(lon2 - lon1);
            var y = Math.Sin(dLon) * Math.Cos(phi2);
            var x = Math.Cos(phi1) * Math.Sin(phi2) - Math.Sin(phi1) * Math.Cos(phi2) * Math.Cos(dLon);
            var bearing = Math.Atan2(y, x) * 180.0 / Math.PI;
            return (bearing + 360.0) % 360.0;
        }
    }
}

using System;
using System.Collections.Generic;
using System.IO;

namespace BelteDex.JamLogic.Model.Utilities
{
    public static class Mathematics
    {
        private const double EarthRadiusKm = 6371d;

        /// <summary>
        /// Great-circle (haversine) distance in kilometres between two points given in degrees.
        /// </summary>
        public static double DistanceTo(double lat1, double lon1, double lat2, double lon2)
        {
            double dLat = ToRadians(lat2 - lat1);
            double dLon = ToRadians(lon2 - lon1);
            double a = Math.Sin(dLat / 2) * Math.Sin(dLat / 2)
                       + Math.Cos(ToRadians(lat1)) * Math.Cos(ToRadians(lat2)) * Math.Sin(dLon / 2) * Math.Sin(dLon / 2);
            return EarthRadiusKm * 2 * Math.Atan2(Math.Sqrt(a), Math.Sqrt(1 - a));
        }

        private static double ToRadians(double degrees) => degrees * Math.PI / 180d;
    }

    /// <summary>
    /// Packs a route's geometry into the byte array stored on the device: each point as latitude
    /// then longitude, two little-endian doubles (16 bytes per point).
    /// </summary>
    public static class GpsListPointHelper
    {
        public static List<GpsPosition> ConvertGpsArrayToPositions(byte[] data)
        {
            var positions = new List<GpsPosition>();
            if (data == null)
                return positions;
            using var reader = new BinaryReader(new MemoryStream(data));
            for (int index = 0; index + 16 <= data.Length; index += 16)
                positions.Add(new GpsPosition { Latitude = reader.ReadDouble(), Longitude = reader.ReadDouble() });
            return positions;
        }

        public static byte[] ConvertGpsPositionsToArray(List<GpsPosition> positions)
        {
            using var ms = new MemoryStream();
            using (var writer = new BinaryWriter(ms))
            {
                foreach (var position in positions)
                {
                    writer.Write(position.Latitude);
                    writer.Write(position.Longitude);
                }
            }
            return ms.ToArray();
        }
    }
}

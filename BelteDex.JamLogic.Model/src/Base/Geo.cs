using System;
using System.Collections.Generic;
using System.IO;

namespace BelteDex.JamLogic.Model.Utilities
{
    public static class Mathematics
    {
        /// <summary>
        /// Great-circle distance in kilometres between two points given in degrees.
        /// </summary>
        public static double DistanceTo(double lat1, double lon1, double lat2, double lon2)
            => BelteDex.Geomatics.Utils.DistanceTo(lat1, lon1, lat2, lon2);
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

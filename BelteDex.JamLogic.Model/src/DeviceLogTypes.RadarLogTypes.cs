/*
 * Fills a caller-supplied map from chart log type to its subtype descriptors for radar, downstream
 * radar and lane devices, chosen by the device's log type. Each registered key gets a one-element
 * list naming the subtype, a Y-axis label, and, where set, the IsSum, IsCounter and Converter
 * options. Entries go in through Dictionary.Add, so a key already present makes the call throw.
 */
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Converters;

using System;
using System.Collections.Generic;

namespace BelteDex.JamLogic.Model
{
    public partial class DeviceLogTypes
    {
        /// <summary>
        /// Adds six keys for Radar, seven for DownstreamRadar and seven for Lane. Calling it twice
        /// with the same logType on one dictionary throws on the first repeated key.
        /// </summary>
        private static void AddRadarLogTypes(DeviceLogType logType, Dictionary<DeviceLogType, List<DeviceLogSubTypes>> logTypes)
        {
            // One SpeedConverter instance is shared by every km/h entry added in this call. It is
            // created even when no case matches.
            IModelValueConverter converter = new SpeedConverter();

            switch (logType)
            {
                case DeviceLogType.Radar:

                    logTypes.Add(DeviceLogType.RadarSpeed, new() { new() { SubType = RadarLogType.Speed, YAxis = "km/h", Converter = converter } });
                    // Only vehicle-count and vehicle-class entries are flagged IsSum. Speed,
                    // occupancy, gap and headway entries leave it unset.
                    logTypes.Add(DeviceLogType.RadarVehiclesCount, new() { new() { SubType = RadarLogType.VehiclesCount, YAxis = "veh", IsSum = true } });
                    logTypes.Add(DeviceLogType.RadarOccupancy, new() { new() { SubType = RadarLogType.Occupancy, YAxis = string.Empty } });
                    logTypes.Add(DeviceLogType.RadarGap, new() { new() { SubType = RadarLogType.Gap, YAxis = "sec" } });
                    logTypes.Add(DeviceLogType.RadarHeadway, new() { new() { SubType = RadarLogType.Headway, YAxis = "sec" } });
                    logTypes.Add(DeviceLogType.RadarSpeed85, new() { new() { SubType = RadarLogType.Speed85, YAxis = "km/h", Converter = converter } });

                    break;

                case DeviceLogType.DownstreamRadar:

                    // Mirrors the Radar block but uses DownstreamRadarLogType subtypes. It also
                    // adds a seventh vehicle-class entry.
                    logTypes.Add(DeviceLogType.DownstreamRadarSpeed, new() { new() { SubType = DownstreamRadarLogType.Speed, YAxis = "km/h", Converter = converter } });
                    logTypes.Add(DeviceLogType.DownstreamRadarVehiclesCount, new() { new() { SubType = DownstreamRadarLogType.VehiclesCount, YAxis = "veh", IsSum = true } });
                    logTypes.Add(DeviceLogType.DownstreamRadarOccupancy, new() { new() { SubType = DownstreamRadarLogType.Occupancy, YAxis = string.Empty } });
                    logTypes.Add(DeviceLogType.DownstreamRadarGap, new() { new() { SubType = DownstreamRadarLogType.Gap, YAxis = "sec" } });
                    logTypes.Add(DeviceLogType.DownstreamRadarHeadway, new() { new() { SubType = DownstreamRadarLogType.Headway, YAxis = "sec" } });
                    logTypes.Add(DeviceLogType.DownstreamRadarSpeed85, new() { new() { SubType = DownstreamRadarLogType.Speed85, YAxis = "km/h", Converter = converter } });
                    // This entry's subtype comes from RadarLogType rather than
                    // DownstreamRadarLogType.
                    logTypes.Add(DeviceLogType.DownstreamRadarVehicleClass, new() { new() { SubType = RadarLogType.VehicleClass, IsSum = true, YAxis = "Total" } });

                    break;

                case DeviceLogType.Lane:

                    // Lane entries reuse the RadarLogType subtypes, and each one sets IsCounter =
                    // true. Apart from that and the extra VehicleClass entry, the set matches the
                    // Radar block.
                    logTypes.Add(DeviceLogType.LaneSpeed, new() { new() { SubType = RadarLogType.Speed, IsCounter = true, YAxis = "km/h", Converter = converter } });
                    logTypes.Add(DeviceLogType.LaneVehiclesCount, new() { new() { SubType = RadarLogType.VehiclesCount, IsCounter = true, YAxis = "veh", IsSum = true } });
                    logTypes.Add(DeviceLogType.LaneOccupancy, new() { new() { SubType = RadarLogType.Occupancy, IsCounter = true, YAxis = string.Empty } });
                    logTypes.Add(DeviceLogType.LaneGap, new() { new() { SubType = RadarLogType.Gap, IsCounter = true, YAxis = "sec" } });
                    logTypes.Add(DeviceLogType.LaneHeadway, new() { new() { SubType = RadarLogType.Headway, IsCounter = true, YAxis = "sec" } });
                    logTypes.Add(DeviceLogType.LaneSpeed85, new() { new() { SubType = RadarLogType.Speed85, IsCounter = true, YAxis = "km/h", Converter = converter } });
                    logTypes.Add(DeviceLogType.LaneVehicleClass, new() { new() { SubType = RadarLogType.VehicleClass, IsCounter = true, IsSum = true, YAxis = "Total" } });

                    break;

                // Any other log type leaves the dictionary unchanged.
                default:
                    break;
            }
        }
    }
}

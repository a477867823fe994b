/*
 * Holds one device's description as a plain settable property bag: road position and direction,
 * speed thresholds with nullable vehicle-count and occupancy figures, lane directions, travel
 * times and message settings. GetDeviceInfo in LogExtrapolationExpressionBase hands one back from
 * the log provider, or builds one with only the string fields and Devices filled when no provider
 * is set.
 */
using System.Collections.Generic;
using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.PythonWorkflows
{
    public class DeviceInfo
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public ContainerType DeviceType { get; set; }
        public string Road { get; set; }
        public double MilePost { get; set; }
        public string Landmark { get; set; }
        public DeviceDirection Direction { get; set; }
        public double NormalSpeed { get; set; }
        public double SlowSpeed { get; set; }
        public double StoppedSpeed { get; set; }
        /// <summary>
        /// Nullable, so these counts stay null in that fallback object, while non-nullable numbers
        /// such as the speeds read 0.
        /// </summary>
        public int? NormalVehicleCount { get; set; }
        public int? SlowVehicleCount { get; set; }
        public int? StoppedVehicleCount { get; set; }
        public int? SlowIn { get; set; }
        public int? SlowOut { get; set; }
        public float? NormalOccupancy { get; set; }
        public float? SlowOccupancy { get; set; }
        public float? StoppedOccupancy { get; set; }
        public LaneDirection UpstreamDirection { get; set; }
        public LaneDirection DownstreamDirection { get; set; }
        public double Length { get; set; }
        public float? FreeFlowTravelTime { get; set; }
        public double? ModerateTravelTime { get; set; }
        public double? MajorTravelTime { get; set; }
        public int Window { get; set; }
        public List<string> Devices { get; set; }
        public bool ApplyWorm { get; set; }
        public string DefaultMessage { get; set; }
        public int? LaneFilterCount { get; set; }
        public int? LaneFilterMinute { get; set; }
        public ConnectivityType Connectivity { get; set; }
    }
}

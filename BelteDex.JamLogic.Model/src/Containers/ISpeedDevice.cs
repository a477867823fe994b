namespace BelteDex.JamLogic.Model.Containers;
/// <summary>
/// Speeds are not nullable, but the counts are nullable, so null means no count was reported rather
/// than zero.
/// </summary>
public interface ISpeedDevice {
    int Id { get; set; }

    /// <summary>
    /// The speed recorded by the device
    /// </summary>
    SpeedUnit Speed { get; set; }

    /// <summary>
    /// Eighty-fifth percentile (for speed lists)
    /// </summary>
    SpeedUnit Speed85 { get; set; }

    /// <summary>
    /// Recorded vehicle count
    /// </summary>
    ushort? VehicleCount { get; set; }

    /// <summary>
    /// Normal speed
    /// </summary>
    SpeedUnit NormalSpeed { get; set; }

    /// <summary>
    /// Slow speed
    /// </summary>
    SpeedUnit SlowSpeed { get; set; }

    /// <summary>
    /// Stopped speed
    /// </summary>
    SpeedUnit StoppedSpeed { get; set; }

    /// <summary>
    /// Normal vehicle count
    /// </summary>
    int? NormalVehicleCount { get; set; }

    /// <summary>
    /// Slow vehicle count
    /// </summary>
    int? SlowVehicleCount { get; set; }

    /// <summary>
    /// Stopped vehicle count
    /// </summary>
    int? StoppedVehicleCount { get; set; }

    /// <summary>
    /// Slowdown in
    /// </summary>
    int? SlowIn { get; set; }

    /// <summary>
    /// Slowdown out
    /// </summary>
    int? SlowOut { get; set; }

}

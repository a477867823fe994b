using BelteDex.JamLogic.Model.Containers;
using BelteDex.JamLogic.Model.Utilities.Methods.LogExtrapolationMethods;

namespace BelteDex.JamLogic.PythonWorkflows;

/// <summary>
/// Interface for AQW service provider implementations
/// </summary>
public interface IAqwServiceProvider
{
    /// <summary>
    /// Sets the log extrapolation method
    /// </summary>
    /// <param name="logs">Log extrapolation method to use</param>
    void SetLogExtrapolation(ILogExtrapolation logs);

    /// <summary>
    /// Saves a landmark device
    /// </summary>
    /// <param name="device">Device to save</param>
    Task SaveLandmark(Device device);

    /// <summary>
    /// Saves a milepost device
    /// </summary>
    /// <param name="device">Device to save</param>
    Task SaveMilePost(Device device);

    /// <summary>
    /// Saves a container device
    /// </summary>
    /// <param name="device">Device to save</param>
    Task SaveContainer(Device device);

    /// <summary>
    /// Gets device IDs in a specific AQW folder
    /// </summary>
    /// <param name="folderId">Folder ID to query</param>
    /// <returns>Enumerable of device IDs</returns>
    IEnumerable<int> GetDevicesInAqwFolder(int folderId);

    /// <summary>
    /// Gets devices by their IDs
    /// </summary>
    /// <param name="deviceIds">Array of device IDs</param>
    /// <returns>Enumerable of devices</returns>
    Task<IEnumerable<ContainerBase>> GetDevicesByIds(int[] deviceIds);

    /// <summary>
    /// Gets a flag indicating if this is a simulation
    /// </summary>
    /// <returns>True if simulation, false otherwise</returns>
    bool IsSimulated { get; }
}

using DynamicData;
using BelteDex.JamLogic.gRPCJamLogicClient;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Containers;
using BelteDex.JamLogic.Model.Utilities.Methods.LogExtrapolationMethods;
using BelteDex.JamLogic.PythonWorkflows;

namespace BelteDex.JamLogic.PythonWorkflowsUI;

/// <summary>
/// The AQW provider of the editor's engines, over the client: devices come from the client's
/// Containers cache (fetched from the server when missing), a folder's devices are its device
/// children, and saves go to the server. A run is simulated when its log extrapolation is the
/// simulation's, so the AQW algorithm then saves nothing.
/// </summary>
public class ClientAqwServiceProvider : IAqwServiceProvider
{
    private readonly gRPCJamLogic _client;
    private ILogExtrapolation _logExtrapolation;

    public ClientAqwServiceProvider(gRPCJamLogic client)
    {
        _client = client;
    }

    public bool IsSimulated => _logExtrapolation is SimulatedLogExtrapolationExpressionBase;

    public void SetLogExtrapolation(ILogExtrapolation logs)
    {
        _logExtrapolation = logs;
    }

    public Task SaveLandmark(Device device) => SaveContainer(device);

    public Task SaveMilePost(Device device) => SaveContainer(device);

    public Task SaveContainer(Device device) => _client.SaveContainer(device, SaveContainerOptions.SaveContainer);

    /// <summary>
    /// The ids of the device children of the folder the client holds; none when it holds no such
    /// folder.
    /// </summary>
    public IEnumerable<int> GetDevicesInAqwFolder(int folderId)
    {
        var folder = _client.Containers.Lookup(folderId);
        if (!folder.HasValue || folder.Value is not Folder { } aqwFolder)
        {
            return Enumerable.Empty<int>();
        }

        return aqwFolder.Childs.Where(t => (t.Item1 & ContainerType.AllDevices) != 0).Select(t => t.Item2).ToList();
    }

    /// <summary>
    /// The devices found, in the order of the ids; unknown ids are left out.
    /// </summary>
    public async Task<IEnumerable<ContainerBase>> GetDevicesByIds(int[] deviceIds)
    {
        var missing = deviceIds.Where(id => !_client.Containers.Lookup(id).HasValue).ToList();
        if (missing.Count > 0)
        {
            await _client.GetContainers(missing);
        }

        return deviceIds.Select(id => _client.Containers.Lookup(id)).Where(t => t.HasValue).Select(t => t.Value).ToList();
    }
}

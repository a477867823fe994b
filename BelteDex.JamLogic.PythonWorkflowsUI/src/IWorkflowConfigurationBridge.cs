using BelteDex.JamLogic.gRPCJamLogicClient;
using BelteDex.JamLogic.Model.Containers;
using BelteDex.JamLogic.PythonWorkflowsUI.ViewModels;

namespace BelteDex.JamLogic.PythonWorkflowsUI;

/// <summary>
/// What the workflow editor and simulator need from the client: the server's containers and logs,
/// the choosers for variable values, opening and saving templates, and the enterprise's clock.
/// The Choose/Open members give null when the user cancels.
/// </summary>
public interface IWorkflowConfigurationBridge
{
    gRPCJamLogic Client { get; }

    Task<Device> GetDevice(int deviceId);

    Task<IEnumerable<Device>> GetDevices(IEnumerable<int> deviceIds);

    Task<Message> GetMessage(int messageId);

    Task<Folder> GetFolder(int folderId);

    Task<PythonWorkflowTemplate> GetTemplate(int templateId);

    /// <summary>
    /// The lane numbers (from 1) of a device that logs per lane.
    /// </summary>
    Task<IEnumerable<int>> GetLanes(int deviceId);

    IEnumerable<ContainerBase> GetDevicesInAqwFolder(int folderId);

    Task<ContainerBase> OpenWorkflow();

    Task<PythonWorkflowTemplate> OpenTemplate();

    /// <summary>
    /// Saves the template and gives it back as saved (with its id and name), or null.
    /// </summary>
    Task<PythonWorkflowTemplate> Save(PythonWorkflowTemplate template);

    /// <summary>
    /// Forgets the template last opened or saved, so the next save stores a new one.
    /// </summary>
    void UnselectFile();

    IEnumerable<ContainerBase> ChooseDevicesForVariable(WorkflowTemplateVariableViewModel variable);

    Message OpenMessage();

    Folder ChooseAqwFolder();

    string ChooseMailingList(string current);

    string ChooseHarAudio(string current);

    DateTime ToUtcTime(DateTime localTime);

    DateTime ToLocalTime(DateTime utcTime);
}

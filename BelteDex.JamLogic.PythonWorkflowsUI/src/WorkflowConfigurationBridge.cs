/*
 * Resolves containers, lanes and AQW folder devices for workflow scripts, and lets the user pick
 * containers or files in dialogs. Lookups read the client's Containers cache first and call
 * GetContainers only when an id is missing, then read the cache again, so an id the server does
 * not return gives null or is left out. The template last opened or saved is kept and preselected
 * in the next OpenTemplate until UnselectFile clears it.
 */
using System.IO;
using System.Windows;
using DynamicData;
using Microsoft.Win32;
using BelteDex.JamLogic.gRPCJamLogicClient;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Containers;
using BelteDex.JamLogic.PythonWorkflows;
using BelteDex.JamLogic.PythonWorkflowsUI.ViewModels;

namespace BelteDex.JamLogic.PythonWorkflowsUI;

/// <summary>
/// The bridge over the client: containers come from the client's cache and are fetched from the
/// server when missing; the choosers list the cached containers of the wanted kind in a
/// ChooserWindow; the AQW folders' devices come from the AQW provider the engines use.
/// </summary>
public class WorkflowConfigurationBridge : IWorkflowConfigurationBridge
{
    private readonly IAqwServiceProvider _aqwServiceProvider;
    private PythonWorkflowTemplate _selectedTemplate;

    public WorkflowConfigurationBridge(gRPCJamLogic client, IAqwServiceProvider aqwServiceProvider)
    {
        Client = client;
        _aqwServiceProvider = aqwServiceProvider;
    }

    public gRPCJamLogic Client { get; }

    public async Task<Device> GetDevice(int deviceId) => await GetContainer(deviceId) as Device;

    public async Task<IEnumerable<Device>> GetDevices(IEnumerable<int> deviceIds)
    {
        var ids = deviceIds.ToList();
        // When any id is missing, a single request fetches all of them, cached ones included; ids
        // the server does not return are dropped, as are containers that are not devices.
        if (ids.Any(id => !Client.Containers.Lookup(id).HasValue))
        {
            await Client.GetContainers(ids);
        }

        return ids.Select(id => Client.Containers.Lookup(id)).Where(t => t.HasValue).Select(t => t.Value).OfType<Device>().ToList();
    }

    public async Task<Message> GetMessage(int messageId) => await GetContainer(messageId) as Message;

    public async Task<Folder> GetFolder(int folderId) => await GetContainer(folderId) as Folder;

    public async Task<PythonWorkflowTemplate> GetTemplate(int templateId) => await GetContainer(templateId) as PythonWorkflowTemplate;

    public async Task<IEnumerable<int>> GetLanes(int deviceId)
    {
        if (await GetDevice(deviceId) is not RtmsDevice rtms)
        {
            return null;
        }

        // Lanes are numbered from 1 across upstream and downstream together, e.g. 2 upstream and 3
        // downstream give 1..5; with neither set the list is empty, and null is returned only when
        // the device is not an RtmsDevice.
        return Enumerable.Range(1, (rtms.UpstreamLanes ?? 0) + (rtms.DownstreamLanes ?? 0)).ToList();
    }

    public IEnumerable<ContainerBase> GetDevicesInAqwFolder(int folderId)
    {
        // This method is synchronous, so it waits for GetDevices to finish on the calling thread.
        return GetDevices(_aqwServiceProvider.GetDevicesInAqwFolder(folderId)).GetAwaiter().GetResult();
    }

    public Task<ContainerBase> OpenWorkflow()
    {
        return Task.FromResult(Choose<PythonWorkflow>(LocalizationResource.Workflow, null).FirstOrDefault() as ContainerBase);
    }

    public Task<PythonWorkflowTemplate> OpenTemplate()
    {
        // When nothing is chosen the result is null and the previous selection stays.
        var template = Choose<PythonWorkflowTemplate>(LocalizationResource.WorkflowTemplateEditor, null, _selectedTemplate).FirstOrDefault();
        if (template != null)
        {
            _selectedTemplate = template;
        }

        return Task.FromResult(template);
    }

    /// <summary>
    /// A template without a name is given one first; the id is the one the server stores it under.
    /// </summary>
    public async Task<PythonWorkflowTemplate> Save(PythonWorkflowTemplate template)
    {
        if (string.IsNullOrWhiteSpace(template.Name))
        {
            var name = ChooserWindow.AskText(LocalizationResource.Name, string.Empty);
            // An empty or whitespace answer stops the save and returns null without calling the
            // server.
            if (string.IsNullOrWhiteSpace(name))
            {
                return null;
            }

            template.Name = name;
        }

        var id = await Client.SaveContainer(template, SaveContainerOptions.Full);
        // SaveContainer gives 0 when the server returned no result; the template then keeps its
        // old id but still becomes the selected one.
        if (id != 0)
        {
            template.Id = id;
        }

        _selectedTemplate = template;
        return template;
    }

    public void UnselectFile()
    {
        _selectedTemplate = null;
    }

    public IEnumerable<ContainerBase> ChooseDevicesForVariable(WorkflowTemplateVariableViewModel variable)
    {
        // Devices already in the variable's values are preselected; radar variables accept any
        // ISpeedDevice and unknown types accept every device.
        var selected = variable.Values.Select(t => t.Id).ToHashSet();
        Func<Device, bool> ofType = variable.Type switch
        {
            Constants.TypeRadar => t => t is ISpeedDevice,
            Constants.TypeVms => t => t is VmsDevice,
            Constants.TypeRoute => t => t is RouteDevice,
            Constants.TypeHar => t => t is HarDevice,
            _ => _ => true,
        };
        var devices = Choose<Device>(variable.Name, ofType, null, true, selected);
        // An empty choice is returned as null rather than an empty list.
        return devices.Count == 0 ? null : devices;
    }

    public Message OpenMessage() => Choose<Message>(LocalizationResource.Message, null).FirstOrDefault();

    public Folder ChooseAqwFolder() => Choose<Folder>(LocalizationResource.Folder, null).FirstOrDefault();

    /// <summary>
    /// A null answer keeps the current list.
    /// </summary>
    public string ChooseMailingList(string current) => ChooserWindow.AskText(LocalizationResource.MailingList, current) ?? current;

    public string ChooseHarAudio(string current)
    {
        var dialog = new OpenFileDialog { FileName = current ?? string.Empty, Filter = "Audio|*.wav;*.mp3|*|*.*" };
        // Only the file name is kept, not its folder; cancelling the dialog keeps the current
        // value.
        return dialog.ShowDialog() == true ? Path.GetFileName(dialog.FileName) : current;
    }

    public DateTime ToUtcTime(DateTime localTime) => Client.ToUtcTime(localTime);

    public DateTime ToLocalTime(DateTime utcTime) => Client.ToLocalTime(utcTime);

    private async Task<ContainerBase> GetContainer(int id)
    {
        var cached = Client.Containers.Lookup(id);
        if (cached.HasValue)
        {
            return cached.Value;
        }

        await Client.GetContainers(new List<int> { id });
        cached = Client.Containers.Lookup(id);
        return cached.HasValue ? cached.Value : null;
    }

    private List<T> Choose<T>(string title, Func<T, bool> filter, T current = null, bool multiple = false, ISet<int> selectedIds = null) where T : ContainerBase
    {
        var items = Client.Containers.Items.OfType<T>().Where(t => filter == null || filter(t)).OrderBy(t => t.Name).ToList();
        // An item is preselected when it is the current one by reference or its id is in
        // selectedIds; with both null nothing is preselected.
        var selected = items.Where(t => t == current || (selectedIds?.Contains(t.Id) ?? false));
        return ChooserWindow.Choose(title, items, selected, multiple).Cast<T>().ToList();
    }
}

/*
 * Drives a dialog that sets up a workflow simulation: it copies template variables, or a previous
 * configuration, lets the user bind them to devices, messages, folders or constants through a
 * shared bridge, and then downloads device logs for the chosen time window. Variable values feed
 * UpdateDeviceList, which keeps Devices in step with the ids held by device-typed variables while
 * keeping the log selections already made. On apply, the selected logs plus logs implied by
 * FolderAQW and Route variables become DeviceLogKey entries. These are deduplicated, filled with
 * records fetched through the bridge's client and exposed through Logs, and the presenter window
 * is given a true result.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;
using System.Windows;
using DynamicData.Binding;
using ReactiveUI;
using static BelteDex.Controls.DateTimeRangePicker;
using BelteDex.JamLogic.gRPCJamLogicClient;
using BelteDex.JamLogic.Model;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Containers;
using BelteDex.JamLogic.PythonWorkflows;

namespace BelteDex.JamLogic.PythonWorkflowsUI.ViewModels
{
    public class WorkflowSimulationConfigurationViewModel : ReactiveValidatedObject
    {
        /// <summary>
        /// Window that shows this view model; only used at the end of ExecuteApplyConfiguration to
        /// set its DialogResult.
        /// </summary>
        private readonly Window _presenter;

        /// <summary>
        /// Static, so each construction replaces the bridge seen by every instance; all lookups,
        /// pickers and log downloads below go through it.
        /// </summary>
        public static IWorkflowConfigurationBridge ConfigurationBridge;

        public WorkflowSimulationConfigurationViewModel(Window presenter,
            IEnumerable<WorkflowTemplateVariableViewModel> templateVariables,
            WorkflowSimulationConfigurationViewModel? oldConfig,
            IWorkflowConfigurationBridge configurationBridge)
        {
            _presenter = presenter;
            ConfigurationBridge = configurationBridge;

            // A previous configuration is merged against the current template variables, so
            // variables removed from the template are dropped and new ones start from their
            // template state.
            if (oldConfig != null)
            {
                LoadConfig(oldConfig, templateVariables);
            }
            else
            {
                foreach (var templateVariable in templateVariables)
                {
                    CloneVariable(templateVariable);
                }
            }

            // The validation streams are gathered from the variables present at this point, but
            // each emission re-checks validity against the current Variables collection.
            var valObs = new List<IObservable<IObservedChange<object, bool>>>
            {
                ValidationObservable
            };
            valObs.AddRange(Variables.Select(t => t.ValidationObservable));
            // Any change in any stream recomputes one flag: true only when this object and every
            // variable are valid, which enables or disables ApplyConfiguration.
            var fullValObs = Observable.Select(Observable.Merge(valObs), t => IsObjectValid()
                                                                               && Variables.All(u => u.IsObjectValid()));

            ApplyConfiguration = ReactiveCommand.CreateFromTask(ExecuteApplyConfiguration, fullValObs);

            ChooseContainers = ReactiveCommand.CreateFromTask(ExecuteChooseContainers);
            ChooseHarAudio = ReactiveCommand.Create(ExecuteChooseHarAudio);
            LoadExistingWorkflow = ReactiveCommand.CreateFromTask(ExecuteLoadExistingWorkflow);
            
            // Fills Devices from the variables just loaded without blocking the constructor; the
            // list fills in once the bridge answers.
            RxHelpers.SubscribeEx(Observable.StartAsync(async () => await UpdateDeviceList()));
        }

        /// <summary>
        /// Copies time settings from the old configuration and, for each template variable, reuses
        /// the old variable with the same Name and Type if exactly one exists (SingleOrDefault
        /// throws on two).
        /// </summary>
        private void LoadConfig(WorkflowSimulationConfigurationViewModel config, IEnumerable<WorkflowTemplateVariableViewModel> templateVariables)
        {
            TimeRange = config.TimeRange;
            From = config.From;
            To = config.To;
            Period = config.Period;

            // Ids from every reused variable's values are collected so that only old devices still
            // referenced keep their log choices.
            var simDeviceIds = new List<int>();
            foreach (var variable in templateVariables)
            {
                var foundVariable = config.Variables.SingleOrDefault(t => t.Name == variable.Name && t.Type == variable.Type);
                if (foundVariable != null)
                {
                    CloneVariable(foundVariable);
                    simDeviceIds.AddRange(foundVariable.Values.Select(t => t.Id));
                }
                else
                {
                    CloneVariable(variable);
                }
            }

            // Example: reused values hold ids 3 and 5 and the old Devices list holds 5 and 7, so
            // only device 5 is carried over. Its log specs are rebuilt as new LogSpecs objects, so
            // ticking logs here leaves the old configuration unchanged.
            foreach (var foundDevice in simDeviceIds.Distinct().Join(config.Devices, t => t, u => u.Device.Id, (t, u) => u).Select(t => new SimulatedDeviceLogs
                     {
                         Device = t.Device,
                         Logs = t.Logs.Select(u => new LogSpecs
                         {
                             LogType = u.LogType,
                             SubLogType = u.SubLogType,
                             Name = u.Name,
                             Selected = u.Selected,
                             IsCounter = u.IsCounter,
                         }).ToArray(),
                     }).ToArray())
            {
                Devices.Add(foundDevice);
            }
        }

        /// <summary>
        /// Builds a fresh variable from the source's scalar fields and adds the source's values one
        /// by one into the clone's own Values, rather than sharing the source's list reference.
        /// </summary>
        private void CloneVariable(WorkflowTemplateVariableViewModel source)
        {
            var templateVariableClone = new WorkflowTemplateVariableViewModel
            {
                Id = source.Id,
                Name = source.Name,
                Constant = source.Constant,
                Description = source.Description,
                Type = source.Type,
            };

            foreach (var simulatedWorkflowVariable in source.Values)
            {
                templateVariableClone.Values.Add(simulatedWorkflowVariable);
            }

            Variables.Add(templateVariableClone);
        }

        /// <summary>
        /// Syncs Devices with the ids of all device-typed variables: entries no longer needed are
        /// removed, missing ones are fetched and added, and entries already present keep their log
        /// selections.
        /// </summary>
        private async Task UpdateDeviceList()
        {
            // Union of the ids across device variables, e.g. values [1,2] and [2,3] give [1,2,3];
            // with no device variables the result is empty and every device is removed below.
            var requiredDevices = Variables
                                  .Where(t => WorkflowEditorViewModel.DeviceVariableTypes.Contains(t.Type))
                                  .Select(t => t.Values.ToArray())
                                  .Aggregate(new int[0], (current, simulatedVars) => current.Union(simulatedVars.Select(t => t.Id)).ToArray())
                                  .Distinct()
                                  .ToArray();

            // The selection is cleared before the list changes so it never points at a device
            // about to be removed.
            if (SelectedDevice != null && !requiredDevices.Contains(SelectedDevice.Device.Id))
            {
                SelectedDevice = null;
            }
            // OfType drops results that are not Device instances, including nulls, so an id the
            // bridge cannot resolve simply never appears in Devices.
            var virtualDevices = (await ConfigurationBridge.GetDevices(requiredDevices)).OfType<Device>().Select(t => new SimulatedDeviceLogs()
            {
                Device = t,
            });

            // ToArray takes a snapshot first, because removing from Devices while enumerating it
            // directly would throw.
            foreach (var device in Devices.Where(t => !requiredDevices.Contains(t.Device.Id)).ToArray())
            {
                Devices.Remove(device);
            }

            // Add devices which aren't already on the list
            foreach (var device in requiredDevices
                                   .Where(t => Devices.All(u => u.Device.Id != t))
                                   .Join(virtualDevices, t => t, t => t.Device.Id, (t, u) => u)
                                   .ToList())
            {
                Devices.Add(device);
            }
        }

        public ReactiveCommand<Unit, Unit> ChooseContainers { get; set; }
        public ReactiveCommand<Unit, Unit> ChooseHarAudio { get; set; }
        public ReactiveCommand<Unit, Unit> ApplyConfiguration { get; set; }
        public ReactiveCommand<Unit, Unit> LoadExistingWorkflow { get; set; }

        public DateTime? From
        {
            get => _from;
            set => this.RaiseAndSetIfChanged(ref _from, value);
        }

        [ValidatesViaMethod(Name = nameof(ToGreaterThanFrom))]
        public DateTime? To
        {
            get => _to;
            set => this.RaiseAndSetIfChanged(ref _to, value);
        }

        [ValidatesViaMethod(Name = nameof(AtLeast30Seconds))]
        public TimeSpan Period
        {
            get => _period;
            set => this.RaiseAndSetIfChanged(ref _period, value);
        }

        public DownloadRange TimeRange
        {
            get => _timeRange;
            set => this.RaiseAndSetIfChanged(ref _timeRange, value);
        }

        public ObservableCollection<WorkflowTemplateVariableViewModel> Variables
        {
            get => _variables;
            set => this.RaiseAndSetIfChanged(ref _variables, value);
        }

        public WorkflowTemplateVariableViewModel? CurrentVariable
        {
            get => _currentVariable;
            set => this.RaiseAndSetIfChanged(ref _currentVariable, value);
        }

        public ObservableCollection<SimulatedDeviceLogs> Devices
        {
            get => _devices;
            set => this.RaiseAndSetIfChanged(ref _devices, value);
        }

        public SimulatedDeviceLogs? SelectedDevice
        {
            get => _selectedDevice;
            set => this.RaiseAndSetIfChanged(ref _selectedDevice, value);
        }

        /// <summary>
        /// Opens the picker that fits the current variable's type and, when something is chosen,
        /// replaces the variable's values and refreshes Devices.
        /// </summary>
        private async Task ExecuteChooseContainers()
        {
            if (_currentVariable == null)
            {
                return;
            }

            IEnumerable<ContainerBase>? containers = null;

            // Device-typed variables may take several containers; Message and FolderAQW take a
            // single one.
            if (WorkflowEditorViewModel.DeviceVariableTypes.Contains(_currentVariable.Type))
            {
                containers = ConfigurationBridge.ChooseDevicesForVariable(_currentVariable);
            }
            else
            {
                switch (_currentVariable.Type)
                {
                    case "Message":
                        var message = ConfigurationBridge.OpenMessage();
                        if (message != null)
                        {
                            containers = new[] { message };
                        }

                        break;

                    case "FolderAQW":
                        var folder = ConfigurationBridge.ChooseAqwFolder();
                        if (folder != null)
                        {
                            containers = new[] { folder };
                        }

                        break;

                    // Mailing lists are stored in Constant, not in Values, so containers stays
                    // null and the method returns without touching values or devices.
                    case "MailingList":
                        _currentVariable.Constant = ConfigurationBridge.ChooseMailingList(_currentVariable.Constant);
                        break;
                }
            }

            // Also reached when a picker returns null or the type matches no case, which leaves
            // the variable's existing values as they were.
            if (containers == null)
            {
                return;
            }

            ConfigureSimulatedVariable(_currentVariable, containers);
            await UpdateDeviceList();
        }

        /// <summary>
        /// Only acts on HarAudio variables; the chosen value goes into Constant, so Values and
        /// Devices are left alone.
        /// </summary>
        private void ExecuteChooseHarAudio()
        {
            if (_currentVariable != null && _currentVariable.Type == "HarAudio")
            {
                _currentVariable.Constant = ConfigurationBridge.ChooseHarAudio(_currentVariable.Constant);
            }
        }

        /// <summary>
        /// Replaces all values of the variable with one entry per container, holding the
        /// container's Id and Name; a null sequence changes nothing.
        /// </summary>
        private static void ConfigureSimulatedVariable(WorkflowTemplateVariableViewModel variable, IEnumerable<ContainerBase>? containers)
        {
            if (containers != null)
            {
                if (variable.Values.Count > 0)
                {
                    variable.Values.Clear();
                }

                foreach (var container in containers)
                {
                    variable.Values.Add(new SimulatedWorkflowVariable
                    {
                        Id = container.Id,
                        Name = container.Name,
                    });
                }

                // The reference is set to null and then restored, so the Values setter is run with
                // two different values instead of once with the same collection.
                var values = variable.Values;
                variable.Values = null;
                variable.Values = values;
            }
        }

        /// <summary>
        /// Expands one lane key into one key per lane of the device, with LogId = lane - 1; lanes
        /// [1,2,3] give LogIds 0,1,2. A null lane list yields no keys, so that log is not
        /// downloaded at all.
        /// </summary>
        private async Task<IEnumerable<DeviceLogKey>> GetLaneLogKeys(DeviceLogKey deviceLogKey)
        {
            var laneList = await ConfigurationBridge.GetLanes(deviceLogKey.DeviceId);
            if (laneList == null)
            {
                return new List<DeviceLogKey>();
            }

            return laneList.Select(lane => new DeviceLogKey(deviceLogKey.DeviceId,
                                                            deviceLogKey.LogType,
                                                            deviceLogKey.LogSubType)
            {
                LogId = lane - 1
            }).ToList();
        }

        /// <summary>
        /// Copies settings from a saved workflow chosen by the user: the period always, and the
        /// variable values only when the workflow names a template.
        /// </summary>
        private async Task ExecuteLoadExistingWorkflow()
        {
            if (await ConfigurationBridge.OpenWorkflow() is not PythonWorkflow existingWorkflow)
            {
                return;
            }

            // Periodicity is read as seconds, e.g. 300 becomes a five-minute Period.
            this.Period = TimeSpan.FromSeconds(existingWorkflow.Periodicity);
            if (!existingWorkflow.WorkflowTemplateId.HasValue)
            {
                return;
            }

            var existingTemplate = await ConfigurationBridge.GetTemplate(existingWorkflow.WorkflowTemplateId.Value);

            foreach (var variable in this.Variables)
            {
                // Matching is by Name only here, unlike LoadConfig, which also compares Type.
                var basedOnVariable = existingTemplate.WorkflowTemplateVariable.SingleOrDefault(t => t.Name == variable.Name);
                if (basedOnVariable == null)
                {
                    continue;
                }

                // Saved values are linked to the template variable's Id, so a variable with no
                // saved values keeps what it has.
                var variables = existingWorkflow.WorkflowVariable.Where(t => t.WorkflowTemplateVariableId == basedOnVariable.Id).ToArray();
                if (variables.Length == 0)
                {
                    continue;
                }

                if (WorkflowEditorViewModel.DeviceVariableTypes.Contains(variable.Type))
                {
                    // Device variables take every saved value; the DeviceId values are assumed
                    // present for these rows, as .Value throws otherwise.
                    var containers = (await Task.WhenAll(variables.Select(t => ConfigurationBridge.GetDevice(t.DeviceId!.Value)))).ToArray();
                    ConfigureSimulatedVariable(variable, containers);
                    // Devices is refreshed after each device variable so its log list matches the
                    // ids just loaded.
                    await UpdateDeviceList();
                }
                else if (variable.Type == "Message")
                {
                    // Message, folder and constant variables only use the first saved row.
                    var message = await ConfigurationBridge.GetMessage(variables[0].MessageId!.Value);
                    if (message != null)
                    {
                        ConfigureSimulatedVariable(variable, new ContainerBase[] { message });
                    }
                }
                else if (variable.Type == "FolderAQW")
                {
                    var folder = await ConfigurationBridge.GetFolder(variables[0].FolderId!.Value);
                    if (folder != null)
                    {
                        ConfigureSimulatedVariable(variable, new ContainerBase[] { folder });
                    }
                }
                else
                {
                    variable.Constant = variables[0].Constant;
                }
            }
        }

        /// <summary>
        /// Builds the full list of log keys to download, fills each key's LogFile through the
        /// bridge client, publishes the list through Logs and closes the dialog with a true result.
        /// </summary>
        private async Task ExecuteApplyConfiguration()
        {
            // One key per ticked log of each listed device; non-lane counter logs get LogId 0,
            // which marks them for the expansion below.
            var logsToDownload = Devices.SelectMany(t => t.Logs.Where(u => u.Selected).Select(u =>
            {
                if (u.LogType != DeviceLogType.Lane && u.IsCounter)
                {
                    return new DeviceLogKey(t.Device.Id,
                                            u.LogType,
                                            u.SubLogType)
                    {
                        LogId = 0,
                    };
                }

                return new DeviceLogKey(t.Device.Id,
                                        u.LogType,
                                        u.SubLogType);
            })).ToList();

            // Each counter key with LogId 0 gains ten siblings with LogId 1 to 10, so a counter
            // log turns into 11 keys (0 to 10). The ToList snapshot keeps the added keys from
            // being expanded again.
            foreach (var deviceLogKey in logsToDownload.Where(t => t.LogId.HasValue).ToList())
            {
                for (var i = 1; i <= 10; i++)
                {
                    logsToDownload.Add(new DeviceLogKey(deviceLogKey.DeviceId,
                                                        deviceLogKey.LogType,
                                                        deviceLogKey.LogSubType)
                    {
                        LogId = i
                    });
                }
            }

            // Lane keys are replaced, not kept: each one is expanded into one key per lane
            // reported by the server, and the original key without a LogId is dropped through
            // Except.
            var audioRadarLogKeys = logsToDownload.Where(t => t.LogType == DeviceLogType.Lane).ToList();
            var logsForLanes = logsToDownload.Except(audioRadarLogKeys);
            var lanesKeys = await RxHelpers.SelectManyAsync(audioRadarLogKeys, GetLaneLogKeys);

            logsToDownload = logsForLanes.Union(lanesKeys).ToList();

            // Each FolderAQW variable needs at least one value, since First throws on an empty
            // list. Devices in that folder add Radar keys, and RtmsDevice, tested first, also adds
            // DownstreamRadar.
            var aqwDevices = Variables
                             .Where(v => v.Type == "FolderAQW")
                             .SelectMany(v => ConfigurationBridge.GetDevicesInAqwFolder(v.Values.First().Id))
                             .SelectMany(d =>
                             {
                                 if (d is RtmsDevice)
                                 {
                                     return new List<DeviceLogKey>
                                     {
                                         new DeviceLogKey(d.Id, DeviceLogType.Radar, null),
                                         new DeviceLogKey(d.Id, DeviceLogType.DownstreamRadar, null)
                                     };
                                 }
                                 else if (d is RadarDevice)
                                 {
                                     return new List<DeviceLogKey>
                                     {
                                         new DeviceLogKey(d.Id, DeviceLogType.Radar, null),
                                     };
                                 }
                                 else
                                 {
                                     return Enumerable.Empty<DeviceLogKey>();
                                 }
                             })
                             .ToList();
            logsToDownload.AddRange(aqwDevices);

            // Route variables resolve to a RouteDevice, whose related devices add keys by the same
            // Rtms/Radar rule; a value that is not a RouteDevice adds nothing.
            var routeVars = Variables.Where(v => v.Type == "Route");
            var routeLogKeys = new List<DeviceLogKey>();
            foreach (var routeVariable in routeVars)
            {
                if (await ConfigurationBridge.GetDevice(routeVariable.Values.First().Id) is RouteDevice routeDevice)
                {
                    foreach (var device in await ConfigurationBridge.GetDevices(routeDevice.RelRouteDevices.Select(rel => rel.DeviceId)))
                    {
                        if (device is RtmsDevice)
                        {
                            routeLogKeys.Add(new DeviceLogKey(device.Id, DeviceLogType.Radar, null));
                            routeLogKeys.Add(new DeviceLogKey(device.Id, DeviceLogType.DownstreamRadar, null));
                        }
                        else if (device is RadarDevice)
                        {
                            routeLogKeys.Add(new DeviceLogKey(device.Id, DeviceLogType.Radar, null));
                        }
                    }
                }
            }

            logsToDownload.AddRange(routeLogKeys);

            // remove dupes
            logsToDownload = logsToDownload.GroupBy(x => new {x.DeviceId, x.LogId, x.LogType, x.LogSubType})
                                           .Select(g => g.First())
                                           .ToList();

            if (logsToDownload.Count > 0)
            {
                foreach (var logKey in logsToDownload)
                {
                    // The subtype is sent as its type's assembly-qualified name plus its integer
                    // value, so the server can rebuild the enum value without a shared type.
                    string? subTypeType = null;
                    int? logSubTypeWire = null;
                    if (logKey.LogSubType != null)
                    {
                        subTypeType = logKey.LogSubType.GetType().AssemblyQualifiedName;
                        logSubTypeWire = (int) Enum.Parse(logKey.LogSubType.GetType(), logKey.LogSubType.ToString());
                    }

                    // From.Value and To.Value are only safe because ApplyConfiguration stays
                    // disabled unless both dates are set; keys are fetched one after another.
                    var logsInFile = await ConfigurationBridge.Client.GetLogs(logKey.DeviceId, logKey.LogType, logSubTypeWire, subTypeType,
                        logKey.LogId,
                        ConfigurationBridge.ToUtcTime(From.Value), ConfigurationBridge.ToUtcTime(To.Value), false);
                    var oneLogBeforeStart 
                        = await ConfigurationBridge.Client.GetPreviousLogs(logKey.DeviceId, logKey.LogType, logSubTypeWire, subTypeType,
                                                                           logKey.LogId, ConfigurationBridge.ToUtcTime(From.Value), 5);

                    // Records before the start are added first and those in the window after, so
                    // each LogFile reads from oldest to newest.
                    if (oneLogBeforeStart != null)
                    {
                        logKey.LogFile.AddRange(oneLogBeforeStart);
                    }

                    if (logsInFile != null)
                    {
                        logKey.LogFile.AddRange(logsInFile);
                    }
                }
            }

            Logs = logsToDownload;
            // For a window shown with ShowDialog, setting DialogResult closes it and returns true
            // to the caller, which then reads Logs.
            _presenter.DialogResult = true;
        }

        /// <summary>
        /// Validates To but ignores the passed value and reads both properties. It fails when
        /// either date is missing or To is not strictly later, e.g. From 10:00 with To 10:00 fails.
        /// </summary>
        public bool ToGreaterThanFrom(DateTime value)
        {
            var to = To;
            var from = From;
            if (!to.HasValue || !from.HasValue)
            {
                return false;
            }

            return to.GetValueOrDefault() > from.GetValueOrDefault();
        }

        /// <summary>
        /// Accepts any period longer than 29 seconds: 30 s passes and 29 s fails.
        /// </summary>
        public bool AtLeast30Seconds(TimeSpan value)
        {
            return value > TimeSpan.FromSeconds(29);
        }

        /// <summary>
        /// Null until ExecuteApplyConfiguration succeeds; afterwards it holds the deduplicated keys
        /// with their downloaded records.
        /// </summary>
        public IEnumerable<DeviceLogKey>? Logs { get; protected set; }

        private WorkflowTemplateVariableViewModel? _currentVariable;

        private SimulatedDeviceLogs? _selectedDevice;
        /// <summary>
        /// Defaults to the last 24 hours, taken from local time when the instance is created;
        /// LoadConfig overwrites both dates.
        /// </summary>
        private DateTime? _from = DateTime.Now.AddDays(-1);
        private DateTime? _to = DateTime.Now;
        private TimeSpan _period = TimeSpan.FromMinutes(1);
        private DownloadRange _timeRange = DownloadRange.drLastMonth;
        private ObservableCollection<WorkflowTemplateVariableViewModel> _variables = new();
        private ObservableCollection<SimulatedDeviceLogs> _devices = new();
    }
}

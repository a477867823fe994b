using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DynamicData;
using DynamicData.Kernel;
using GMap.NET;
using TaskDialogInterop;
using BelteDex.Utilities;
using BelteDex.JamLogic.Client.WpfInterface.Behaviors;
using BelteDex.JamLogic.Client.WpfInterface.Commands;
using BelteDex.JamLogic.Client.WpfInterface.ViewModels;
using BelteDex.JamLogic.Client.WpfInterface.ViewModels.Arguments;
using BelteDex.JamLogic.Client.WpfInterface.Views;
using BelteDex.JamLogic.Model;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Containers;
using BelteDex.JamLogic.Model.Security.Rights;
using BelteDex.JamLogic.Model.TaskParams;
using BelteDex.JamLogic.Model.TaskResults;
using BelteDex.JamLogic.Model.Utilities.Methods;
using BelteDex.JamLogic.PythonWorkflows;
using BelteDex.JamLogic.PythonWorkflowsUI;

namespace BelteDex.JamLogic.Client.WpfInterface
{
    /// <summary>
    /// The client's shell: a menu, the toolbar of ToolbarViewModel and the containers the client
    /// holds. Each command whose window or action is in this code is handled here by opening that
    /// window through the presenter; the other commands stay unbound and so disabled.
    /// </summary>
    public partial class MainWindow : JamLogicWindow
    {
        private readonly IDisposable _containersSubscription;

        public MainWindow()
        {
            InitializeComponent();
            DataContext = JlContext.ViewModels.CreateToolbarViewModel();
            Toolbar.Visibility = JlContext.Application.ShowToolbar ? Visibility.Visible : Visibility.Collapsed;
            ServerText.Text = JlContext.Client.ServerName;

            _containersSubscription = JlContext.Client.Containers.Connect()
                .ObserveOn(JlContext.Scheduler)
                .Bind(out ReadOnlyObservableCollection<ContainerBase> containers)
                .Subscribe();
            Containers.ItemsSource = containers;
            Closed += (_, _) => _containersSubscription.Dispose();
            // The folder of the selected container is the application's selected folder.
            Containers.SelectionChanged += (_, _) => JlContext.Application.SelectedFolder = (Containers.SelectedItem as ContainerBase)?.Parent ?? 0;
            TaskList.DataContext = JlContext.ViewModels.CreateTaskListViewModel();

            Bind(JamLogicCommands.Quit, () => JlContext.Application.Quit());
            Bind(JamLogicCommands.OpenUserManagementWindow, OpenSecurityManager);
            Bind(JamLogicCommands.ChangePassword, () => JlContext.Presenters.PresentChangePasswordWindow().ShowModal());
            Bind(JamLogicCommands.ChangeEnterprise, () => JlContext.Presenters.PresentChooseEnterpriseWindow(new ChooseEnterpriseArgs()).ShowModal());
            Bind(JamLogicCommands.ChangeControllerPasswords, () => JlContext.Presenters.PresentChangeControllerPasswordsWindow().ShowModal());
            Bind(JamLogicCommands.UpdateController, () => JlContext.Presenters.PresentUpdateControllerWindow().ShowModal());
            Bind(JamLogicCommands.UpdatePushersFirmware, () => JlContext.Presenters.PresentUpdatePushersFirmwareWindow().ShowModal());
            Bind(JamLogicCommands.ImportUsbRadarLogs, () => JlContext.Presenters.PresentUsbRadarLoggerWindow().ShowModal());
            Bind(JamLogicCommands.SmartWorkzoneDesign, () => JlContext.Presenters.PresentSwzDesignWindow(new SwzDesignArgs()).ShowModeless());
            Bind(JamLogicCommands.OpenAutomationManagerWindow, () => JlContext.Presenters.PresentAutomationManagerWindow().ShowModal());
            Bind(JamLogicCommands.EditMailingLists, () => JlContext.Presenters.PresentMailingListsEditorWindow(new MailingListsArgs()).ShowModal());
            CommandBindings.Add(new CommandBinding(JamLogicCommands.EditWorkflow,
                (_, _) => Run(OpenWorkflowEditor),
                (_, e) => e.CanExecute = JlContext.Client.ClientPermissions.HavePermissions(AdminRights.EditWorkflow)));

            BindSelected<SpeedTrailerDevice>(JamLogicCommands.SpeedTrailerTriggers,
                device => JlContext.Presenters.PresentSpeedTrailerWindow(new SpeedTrailerArgs(device)).ShowModal());
            BindSelected<Device>(JamLogicCommands.DateTimeSetup,
                device => JlContext.Presenters.PresentDateTimeSetupWindow(new DateTimeSetupArgs(device)).ShowModal());
            BindSelected<Device>(JamLogicCommands.SnmpSecurity,
                device => JlContext.Presenters.PresentSnmpSecurityWindow(new SnmpSecurityArgs(device)).ShowModal());
            BindSelected<Device>(JamLogicCommands.DefaultMessageParameters,
                device => JlContext.Presenters.PresentDefaultMessageParametersWindow(new DefaultMessageParametersArgs(device)).ShowModal());
            BindSelected<VmsDevice>(JamLogicCommands.UsbDataProfile,
                device => JlContext.Presenters.PresentUsbDataProfileWindow(new UsbDataProfileArgs(device)).ShowModal());
            BindSelected<Device>(JamLogicCommands.EditMaintenanceLogs,
                device => JlContext.Presenters.PresentMaintenanceLogEditorWindow(new MaintenanceLogEditorArgs { Device = device }).ShowModal());
            BindSelected<Device>(JamLogicCommands.MaintenanceLogsReport,
                device => JlContext.Presenters.PresentMaintenanceLogReportWindow(new MaintenanceLogReportArgs { SelectedDevices = new List<Device> { device } }).ShowModal());
            BindSelected<DadDevice>(JamLogicCommands.ConfigureDad,
                device => JlContext.Presenters.PresentConfigureDadWindow(new DeviceListArgs { Devices = new List<ContainerBase> { device } }).ShowModal());
            BindSelected<PtssDevice>(JamLogicCommands.ViewIntersection,
                device => JlContext.Presenters.PresentViewIntersectionWindow(new DeviceListArgs { Devices = new List<ContainerBase> { device } }).ShowModeless());
            BindSelected<Schedule>(JamLogicCommands.EditSchedule, EditSchedule);
            BindSelected<ContainerBase>(JamLogicCommands.Share,
                container => JlContext.Presenters.PresentShareEditorWindow(new ShareEditorArgs(new List<ContainerBase> { container })).ShowModal());
            CommandBindings.Add(new CommandBinding(JamLogicCommands.FullMaintenance,
                (_, _) => ShowMaintenanceReport((Device)Containers.SelectedItem, new MaintenanceTaskParam
                {
                    ExecutePixelTest = true, ExecuteFansTest = true, ExecuteLightSensorsTest = true,
                    ExecuteHumiditySensorsTest = true, ExecuteTemperatureSensorsTest = true, ExecutePowerStatusTest = true
                }),
                (_, e) => e.CanExecute = Containers.SelectedItem is VmsDevice or TldDevice));
            BindSelected<HarDevice>(JamLogicCommands.ListenHarAudio, _ => ListenHarAudio());
            BindDeviceWindowsAndTasks();

            // The relayed bindings are outside the element tree: Cut and Copy read the selection
            // through the list set as their DataContext, as Paste sets it itself on each use.
            CutBinding.DataContext = CopyBinding.DataContext = Containers;
            // The bindings put the container on the pseudo clipboard before running their command,
            // so these commands only tell what may be cut (what may be dragged) or copied (not a
            // folder).
            CutBinding.Command = JamLogicCommand.Create(t => t is ContainerBase and not AutoAssignDeviceFolder and not ExternalWorkzoneFolder, _ => { });
            CopyBinding.Command = JamLogicCommand.Create(t => t is ContainerBase and not Folder, _ => { });
            PasteBinding.Command = ContainerDrop.Command = JamLogicCommand.CreateAsync(CanPaste, Paste);
            // Delete and DeleteFolder relay to one command on the selected container.
            ContextRelayedCommandBinding.SetRelayedCommand(Containers, JamLogicCommand.Create(
                t => t is ContainerBase container && JamLogicCommandSet.CanDeleteContainer(container),
                t => RunAsync(() => DeleteContainer((ContainerBase)t))));

            // The list's context menu: the device commands for a device, after Cut and Copy, which
            // that list lacks (Delete stays last); the folder commands for a folder; the container
            // commands otherwise.
            var menus = new ContextMenuViewModel();
            Containers.ContextMenuOpening += (_, _) => Containers.ContextMenu.ItemsSource = Containers.SelectedItem switch
            {
                Device => menus.GetContextMenuCommands().Prepend(ApplicationCommands.Copy).Prepend(ApplicationCommands.Cut),
                Folder => menus.GetContextMenuFolderCommands(),
                _ => menus.GetContextMenuContainerCommands()
            };
        }

        /// <summary>
        /// Deletes the container once the user confirms it; the client drops it from its folder.
        /// </summary>
        private static async Task DeleteContainer(ContainerBase container)
        {
            if (JlContext.MessageBox.Show(string.Format(LocalizationResource.AreYouSureDelete, container.Name), LocalizationResource.Warning,
                    TaskDialogCommonButtons.YesNo, TaskDialogIcon.Warning) == TaskDialogSimpleResult.Yes)
                await JlContext.Client.DeleteContainer(container);
        }

        /// <summary>
        /// Listen to HAR audio: the user picks one of the server's HAR audio files and it plays
        /// here.
        /// </summary>
        private static void ListenHarAudio()
        {
            var args = new ChooseAudioFileArgs();
            if (JlContext.Presenters.PresentChooseAudioFileWindow(args).ShowModal() == true)
                HarAudioPlayer.Play(args.AudioFile);
        }

        /// <summary>
        /// A paste or a drop goes into a folder. A cut (every drop is one) moves the container there
        /// unless the folder already holds it or is the container itself or lies below it; a copy
        /// takes any container but a folder.
        /// </summary>
        private static bool CanPaste(object parameter)
        {
            if (parameter is not PasteCommandArgs { Source: ContainerBase source, Destination: Folder folder } args)
                return false;
            if (!args.IsCutOperation)
                return source is not Folder;
            if (source.Parent == folder.Id)
                return false;
            for (ContainerBase parent = folder; parent != null; parent = JlContext.Client.Containers.Lookup(parent.Parent).ValueOrDefault())
                if (parent.Id == source.Id)
                    return false;
            return true;
        }

        /// <summary>
        /// A move takes the container out of its old folder's children and sets its parent; a copy
        /// is saved as a new container (the server gives its id). Either way the folder then lists
        /// it among its children.
        /// </summary>
        private static async Task Paste(object parameter)
        {
            try
            {
                var args = (PasteCommandArgs)parameter;
                var container = (ContainerBase)args.Source;
                var folder = (Folder)args.Destination;
                if (args.IsCutOperation)
                {
                    if (JlContext.Client.Containers.Lookup(container.Parent).ValueOrDefault() is Folder oldFolder)
                    {
                        oldFolder.Childs.RemoveAll(t => t.Item2 == container.Id);
                        await JlContext.Client.SaveContainer(oldFolder, SaveContainerOptions.Full);
                    }
                    container.Parent = folder.Id;
                    await JlContext.Client.SaveContainer(container, SaveContainerOptions.Full);
                }
                else
                {
                    container = container.Clone();
                    container.Id = 0;
                    container.Parent = folder.Id;
                    container.Id = await JlContext.Client.SaveContainer(container, SaveContainerOptions.Full);
                }
                folder.Childs.Add(Tuple.Create(container.Type, container.Id));
                await JlContext.Client.SaveContainer(folder, SaveContainerOptions.Full);
            }
            catch (Exception ex)
            {
                JlContext.MessageBox.ShowException(ex);
            }
        }

        /// <summary>
        /// Full maintenance (all tests) and the maintenance parameters' run (the chosen tests): a
        /// sign runs the tests and its report (VmsReportDocument) opens when the result comes back;
        /// a traffic light's state report (TldReport) opens in the browser.
        /// </summary>
        private async void ShowMaintenanceReport(Device device, MaintenanceTaskParam tests)
        {
            try
            {
                if (device is TldDevice tld)
                {
                    await new Reports.TldReport(tld, DateTime.Now).Show();
                    return;
                }

                var vms = (VmsDevice)device;
                var result = JlContext.Client.TaskResult.OfType<MaintenanceResult>()
                    .FirstAsync(r => r.DeviceId == vms.Id).Timeout(TimeSpan.FromMinutes(5)).ToTask();
                tests.DeviceId = vms.Id;
                await JlContext.Client.LaunchTask(tests);
                var maintenance = (await result).Maintenance;
                new Window
                {
                    Title = vms.Name, Owner = this, Width = 800, Height = 900,
                    Content = new System.Windows.Controls.FlowDocumentReader { Document = new Views.Documents.VmsReportDocument(vms, maintenance) }
                }.Show();
            }
            catch (Exception ex)
            {
                JlContext.MessageBox.ShowException(ex);
            }
        }

        /// <summary>
        /// Reads the users and organizations from the server and opens the security manager on
        /// them.
        /// </summary>
        private static async Task OpenSecurityManager()
        {
            var securityData = await JlContext.Client.GetSecurity();
            JlContext.Presenters.PresentSecurityManagerWindow(new SecurityManagerArgs(securityData)).ShowModal();
        }

        /// <summary>
        /// Opens 011's workflow editor over the client. Its debug, release and build engines run on
        /// the simulated logs of one factory; the AQW provider gives them the client's folders and
        /// devices. The SWZ templates are read from the SwzTemplatePath setting.
        /// </summary>
        private void OpenWorkflowEditor()
        {
            var aqw = new ClientAqwServiceProvider(JlContext.Client);
            var bridge = new WorkflowConfigurationBridge(JlContext.Client, aqw);
            var factory = new SimulatedLogExtrapolationFactory(bridge);
            var swzTemplatePath = Path.Combine(AppContext.BaseDirectory, Properties.Settings.Default.SwzTemplatePath);
            PythonWorkflowsEngine Engine() => new PythonWorkflowsEngine(factory, new AqwAlgorithm(aqw), swzTemplatePath);
            new WorkflowEditorWindow(Engine(), Engine(), Engine(), factory, bridge) { Owner = this }.Show();
        }

        /// <summary>
        /// Edits the week of a copy of the schedule and saves it on OK; the pickers of its programs open in the
        /// schedule's folder. A server action schedule holds workflow programs; a sign's schedule
        /// (messages) or a traffic light's (phase plans) is edited for a device picked first, whose
        /// template or intersection its programs take.
        /// </summary>
        private async void EditSchedule(Schedule schedule)
        {
            try
            {
                schedule = schedule.Clone();
                var args = new ScheduleEditorArgs { Folder = schedule.Parent };
                if (schedule is ServerActionSchedule)
                    args.ServerActionType = ServerActionScheduleType.ActivateWorkflow;
                else if ((args.Device = PickDevice(schedule is VmsSchedule ? ContainerType.Vms | ContainerType.SpeedTrailer : ContainerType.Ptss | ContainerType.Tld)) == null)
                    return;
                var window = new ScheduleEditorWindow(args, schedule.Conditions) { Owner = this };
                await window.BuildWeek(DateTime.Today);
                if (window.ShowModal() != true) return;
                window.ApplyWeekChanges();
                await JlContext.Client.SaveContainer(schedule, SaveContainerOptions.SaveContainer);
            }
            catch (Exception ex)
            {
                JlContext.MessageBox.ShowException(ex);
            }
        }

        /// <summary>
        /// The first device ticked in the device picker, which offers those of the types; null when
        /// the picker is cancelled or none is ticked.
        /// </summary>
        private static Device PickDevice(ContainerType types)
        {
            var picker = new DevicePickerArgs { VisibleTypes = types };
            if (JlContext.Presenters.PresentDevicePickerWindow(picker).ShowModal() != true)
                return null;
            return picker.SelectedDevices.FirstOrDefault()?.Model as Device;
        }

        /// <summary>
        /// The task details window, opened on the task selected in the task list.
        /// </summary>
        private void TaskDetails_Click(object sender, RoutedEventArgs e)
        {
            if (TaskList.SelectedItem is not Model.TaskFeedback task)
                return;
            Run(() =>
            {
                var window = JlContext.Presenters.PresentDebugTaskDetailsWindow();
                ((ViewModels.DebugTaskDetailsViewModel)window.GetDataContext()).SelectedTask = task;
                window.ShowModal();
            });
        }

        // The windows that no command of JamLogicCommands opens, on the selected container; the
        // Device menu names each after its window.
        public static readonly RoutedCommand SmtpConfigurationCommand = new RoutedCommand(nameof(SmtpConfigurationCommand), typeof(MainWindow));
        public static readonly RoutedCommand SpeedTrailerEditorCommand = new RoutedCommand(nameof(SpeedTrailerEditorCommand), typeof(MainWindow));
        public static readonly RoutedCommand ProgramSchedulerManagerCommand = new RoutedCommand(nameof(ProgramSchedulerManagerCommand), typeof(MainWindow));
        public static readonly RoutedCommand DevicePositionCommand = new RoutedCommand(nameof(DevicePositionCommand), typeof(MainWindow));
        public static readonly RoutedCommand TldPatternSelectionCommand = new RoutedCommand(nameof(TldPatternSelectionCommand), typeof(MainWindow));
        public static readonly RoutedCommand MaintenanceParametersCommand = new RoutedCommand(nameof(MaintenanceParametersCommand), typeof(MainWindow));
        public static readonly RoutedCommand ReportEditorCommand = new RoutedCommand(nameof(ReportEditorCommand), typeof(MainWindow));

        /// <summary>
        /// The windows of the remaining device commands and of the Device menu, and the device
        /// commands whose action is one task on the selected device, enabled for the device kinds
        /// of their toolbar group. A task's feedback shows in the task list.
        /// </summary>
        private void BindDeviceWindowsAndTasks()
        {
            BindSelected<Device>(JamLogicCommands.SetupPushNotification,
                device => JlContext.Presenters.PresentPushDeviceSettingsWindow(new DeviceListArgs { Devices = new List<ContainerBase> { device } }).ShowModal());
            BindSelected<SwzFolder>(JamLogicCommands.ConfigureSwz, ConfigureSwz);
            BindSelected<CorridorDevice>(JamLogicCommands.EditCorridor,
                corridor => JlContext.Presenters.PresentCorridorEditorWindow(new CorridorEditorArgs { Corridor = corridor, Folder = corridor.Parent }).ShowModal());
            Bind(JamLogicCommands.CreateCorridor,
                () => JlContext.Presenters.PresentCorridorEditorWindow(new CorridorEditorArgs { Folder = (Containers.SelectedItem as Folder)?.Id ?? 0 }).ShowModal());
            BindSelected<CorridorDevice>(JamLogicCommands.WatchEvents,
                corridor => JlContext.Presenters.PresentWatchCorridorWindow(new WatchCorridorArgs(corridor)).ShowModeless());
            BindSelected<VmsDevice>(JamLogicCommands.ChangeDefaultMessage,
                device => JlContext.Presenters.PresentDefaultMessagesVmsWindow(new DefaultMessagesVmsArgs(device)).ShowModal());
            CommandBindings.Add(new CommandBinding(JamLogicCommands.ActivateDefaultMessage,
                (_, _) => Run(() => ActivateDefaultMessage((VmsDevice)Containers.SelectedItem)),
                (_, e) => e.CanExecute = Containers.SelectedItem is VmsDevice vms && DefaultMessageOf(vms) != null));
            BindSelected<VmsDevice>(JamLogicCommands.DeadBeatSoftware,
                device => JlContext.Presenters.PresentDbsManagerWindow(new DbsManagerArgs(device)).ShowModal());
            BindSelected<Device>(SmtpConfigurationCommand,
                device => JlContext.Presenters.PresentSmtpConfigurationWindow(new SmtpConfigurationArgs(device)).ShowModal());
            BindSelected<SpeedTrailerDevice>(SpeedTrailerEditorCommand,
                device => JlContext.Presenters.PresentSpeedTrailerEditorWindow(new SpeedTrailerEditorArgs(device)).ShowModal());
            BindSelected<Device>(ProgramSchedulerManagerCommand,
                device => JlContext.Presenters.PresentProgramSchedulerManagerWindow(new ProgramSchedulerManagerArgs(JlContext.Client.SelectedEnterprise.Id, device)).ShowModal());
            BindSelected<Device>(DevicePositionCommand, device => RunAsync(() => EditDevicePosition(device)));
            BindSelected<TldDevice>(TldPatternSelectionCommand, tld => RunAsync(() => SelectTldPattern(tld)));
            BindSelected<VmsDevice>(MaintenanceParametersCommand, device =>
            {
                var window = JlContext.Presenters.PresentMaintenanceParametersWindow(new MaintenanceParametersArgs { Device = device });
                if (window.ShowModal() == true)
                    ShowMaintenanceReport(device, ((MaintenanceParametersViewModel)window.GetDataContext()).Parameters);
            });
            BindSelected<WorkzoneDevice>(JamLogicCommands.EditWzdxInfos,
                device => JlContext.Presenters.EditWzdxInfosWindow(new EditWzdxInfosArgs(device)).ShowModal());
            BindSelected<ReportSchema>(ReportEditorCommand, schema => RunAsync(() => EditReport(schema)));

            BindTask<CommDevice>(JamLogicCommands.GetDeviceStatus, () => new GetStatusTaskParam());
            BindTask<CommDevice>(JamLogicCommands.GetStatus, () => new GetStatusTaskParam());
            BindTask<CommDevice>(JamLogicCommands.GetModemInformations, () => new GetModemInformationsTaskParam());
            BindTask<CommDevice>(JamLogicCommands.MigrateVpnSylavio, () => new MigrateVpnSylavioTaskParam());
            BindTask<VmsDevice>(JamLogicCommands.BlankSign, () => new BlankSignTaskParam());
            BindTask<RadarDevice>(JamLogicCommands.DownloadRadarLogs, () => new DownloadRadarLogsTaskParam());
            BindTask<DadDevice>(JamLogicCommands.SetDadActive, () => new SetDadActiveTaskParam { Active = true });
            BindTask<DadDevice>(JamLogicCommands.SetDadOff, () => new SetDadActiveTaskParam { Active = false });
            BindTask<SpeedTrailerDevice>(JamLogicCommands.SetSignDisplayOn, () => new SetSignDisplayOnOffTaskParam { On = true });
            BindTask<SpeedTrailerDevice>(JamLogicCommands.SetSignDisplayOff, () => new SetSignDisplayOnOffTaskParam { On = false });
            BindTask<ResetBoxDevice>(JamLogicCommands.ResetBoxRestart, () => new RebootResetBoxTaskParam());
        }

        /// <summary>
        /// A device command whose action is one task on the selected device, enabled when it is a
        /// T.
        /// </summary>
        private void BindTask<T>(RoutedCommand command, Func<TaskParam> task)
            where T : Device
        {
            BindSelected<T>(command, device => RunAsync(() =>
            {
                var param = task();
                param.DeviceId = device.Id;
                return JlContext.Client.LaunchTask(param);
            }));
        }

        /// <summary>
        /// Configures a smart work zone folder and its workflow (the PythonWorkflow among its
        /// children); a user with the ConfigureOPZ admin right gets the administrator's window.
        /// </summary>
        private static void ConfigureSwz(SwzFolder folder)
        {
            var args = new ConfigureSwzArgs
            {
                Folder = folder,
                Workflow = folder.Childs.Select(t => JlContext.Client.Containers.Lookup(t.Item2).ValueOrDefault()).OfType<PythonWorkflow>().FirstOrDefault()
            };
            var window = JlContext.Client.ClientPermissions.HavePermissions(AdminRights.ConfigureOPZ)
                ? JlContext.Presenters.PresentConfigureSwzAdminWindow(args)
                : JlContext.Presenters.PresentConfigureSwzWindow(args);
            window.ShowModal();
        }

        /// <summary>
        /// The sign's default message among the messages the client holds; null when it has none.
        /// </summary>
        private static Message DefaultMessageOf(VmsDevice vms)
        {
            return vms.DefaultMessage == null ? null : JlContext.Client.Containers.Lookup(vms.DefaultMessage.Value).ValueOrDefault() as Message;
        }

        /// <summary>
        /// Displays the sign's default message once the user confirms it.
        /// </summary>
        private static void ActivateDefaultMessage(VmsDevice vms)
        {
            var message = DefaultMessageOf(vms);
            if (JlContext.Presenters.PresentConfirmDisplayMessageWindow(new ConfirmDisplayMessageArgs(vms, message)).ShowModal() == true)
                RunAsync(() => JlContext.Client.LaunchTask(new ActivateMessageTaskParam { DeviceId = vms.Id, Message = message }));
        }

        /// <summary>
        /// Places the device on the map (its GPS position can be picked from there) and saves the
        /// new position on OK.
        /// </summary>
        private static async Task EditDevicePosition(Device device)
        {
            var args = new DevicePosArgs
            {
                Point = device.Position == null ? new PointLatLng() : new PointLatLng(device.Position.Latitude, device.Position.Longitude)
            };
            if (JlContext.Presenters.PresentDevicePositionWindow(args).ShowModal() != true) return;
            device.Position = new GpsPosition { Latitude = args.Point.Lat, Longitude = args.Point.Lng };
            await JlContext.Client.SaveContainer(device, SaveContainerOptions.SaveContainer);
        }

        /// <summary>
        /// Sets the intersection pattern of a traffic light and saves it.
        /// </summary>
        private static async Task SelectTldPattern(TldDevice tld)
        {
            var window = JlContext.Presenters.PresentTldPatternSelectionWindow();
            if (window.ShowModal() != true) return;
            tld.Pattern = ((TldPatternSelectionViewModel)window.GetDataContext()).SelectedPattern;
            await JlContext.Client.SaveContainer(tld, SaveContainerOptions.SaveContainer);
        }

        /// <summary>
        /// The report editor on the schema, read again from the server; its Save saves it.
        /// </summary>
        private static async Task EditReport(ReportSchema schema)
        {
            var window = JlContext.Presenters.PresentReportEditorWindow();
            await ((ReportEditorViewModel)window.GetDataContext()).Load(schema.Id);
            window.ShowModal();
        }

        /// <summary>
        /// Runs the work started on the UI thread to its end; its error is shown.
        /// </summary>
        private static async void RunAsync(Func<Task> action)
        {
            try
            {
                await action();
            }
            catch (Exception ex)
            {
                JlContext.MessageBox.ShowException(ex);
            }
        }

        private void UsbRadarLoggerSetup_Click(object sender, RoutedEventArgs e)
        {
            Run(() => JlContext.Presenters.PresentUsbRadarLoggerSetupWindow().ShowModal());
        }

        /// <summary>
        /// Scheduled reports: a report schema of each row is picked in the device picker.
        /// </summary>
        private void ScheduleReport_Click(object sender, RoutedEventArgs e)
        {
            Run(() => JlContext.Presenters.PresentScheduleReportWindow().ShowModal());
        }

        private void RoadEventReportSchedule_Click(object sender, RoutedEventArgs e)
        {
            Run(() => JlContext.Presenters.PresentConfigureRoadEventReportScheduleWindow().ShowModal());
        }

        private void Update_Click(object sender, RoutedEventArgs e)
        {
            Run(() => JlContext.Presenters.PresentUpdateWindow().ShowModal());
        }

        private void CommTest_Click(object sender, RoutedEventArgs e)
        {
            Run(() => JlContext.Application.CommTest(this));
        }

        /// <summary>
        /// The Waze custom messages of the organization: pick one or, as administrator, add one.
        /// </summary>
        private void WazeCustomMessages_Click(object sender, RoutedEventArgs e)
        {
            Run(() => JlContext.Presenters.PresentWazeCustomMessageSelectorWindow(new WazeCustomMessageSelectorArgs()).ShowModal());
        }

        private void Bind(RoutedCommand command, Action action)
        {
            CommandBindings.Add(new CommandBinding(command, (_, _) => Run(action)));
        }

        private void Bind(RoutedCommand command, Func<Task> action)
        {
            CommandBindings.Add(new CommandBinding(command, (_, _) => RunAsync(action)));
        }

        /// <summary>
        /// A command on the selected container, enabled when it is a T.
        /// </summary>
        private void BindSelected<T>(RoutedCommand command, Action<T> action)
            where T : ContainerBase
        {
            CommandBindings.Add(new CommandBinding(command,
                (_, _) => Run(() => action((T)Containers.SelectedItem)),
                (_, e) => e.CanExecute = Containers.SelectedItem is T));
        }

        private static void Run(Action action)
        {
            try
            {
                action();
            }
            catch (Exception ex)
            {
                JlContext.MessageBox.ShowException(ex);
            }
        }
    }
}

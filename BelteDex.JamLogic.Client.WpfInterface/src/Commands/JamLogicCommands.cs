/*
 * Declares the application's routed commands as shared static instances that menus, buttons and
 * input bindings refer to, while the work itself is done in CommandBinding handlers. Invoking one
 * raises the routed Executed event from the command target up the element tree until a binding for
 * that exact instance handles it. CanExecute is answered the same way, so a command with no
 * binding on the route reports false and its controls show as disabled. The instances are the only
 * state and are created once, when the class is first touched. Most pass a name and an owner type,
 * which fill RoutedCommand.Name and OwnerType.
 */
using System.Windows.Input;
using System.Net.NetworkInformation;

namespace BelteDex.JamLogic.Client.WpfInterface.Commands
{
    /// <summary>
    /// Static, so each command is one instance for the whole process. Bindings match a command by
    /// that reference, not by its name, so adding a command takes a field here plus a
    /// CommandBinding wherever it should be handled.
    /// </summary>
    public static class JamLogicCommands
    {
        /// <summary>
        /// These nine use the parameterless constructor and are built without a name or owner type.
        /// Code that looks commands up by Name or OwnerType will not find them, and they can be
        /// told apart only by reference.
        /// </summary>
        public static readonly RoutedCommand ImportUsbRadarLogs = new RoutedCommand();
        public static readonly RoutedCommand ChangeLanguage = new RoutedCommand();
        public static readonly RoutedCommand SignOut = new RoutedCommand();
        public static readonly RoutedCommand Quit = new RoutedCommand();
        public static readonly RoutedCommand About = new RoutedCommand();
        /// <summary>
        /// This is a separate instance from ApplicationCommands.Help, so a binding for one never
        /// handles the other.
        /// </summary>
        public static readonly RoutedCommand Help = new RoutedCommand();
        public static readonly RoutedCommand TestTrap = new RoutedCommand();
        public static readonly RoutedCommand ChangePassword = new RoutedCommand();
        public static readonly RoutedCommand ChangeEnterprise = new RoutedCommand();

        #region Menu
        /// <summary>
        /// From here most fields pass a name equal to the field name and JamLogicCommands as owner.
        /// The few whose name differs from the field matter only to code that matches on Name.
        /// </summary>
        public static readonly RoutedCommand EditLabels = new RoutedCommand("EditLabels", typeof(JamLogicCommands));
        public static readonly RoutedCommand RestoreContainer = new RoutedCommand("RestoreContainer", typeof(JamLogicCommands));
        
        /// <summary>
        /// This one is unnamed like the first group, as are OpenSnmpQueryWindow,
        /// OpenUserManagementWindow and OpenAutomationManagerWindow.
        /// </summary>
        public static readonly RoutedCommand EditEnterpriseAlertingSettings = new RoutedCommand();        
        public static readonly RoutedCommand OpenSnmpQueryWindow = new RoutedCommand();        
        /// <summary>
        /// Its Name is ActionLogs rather than the field name, so anything that identifies this
        /// command by name must use that string.
        /// </summary>
        public static readonly RoutedCommand OpenActionsLogWindow = new RoutedCommand("ActionLogs", typeof(JamLogicCommands));       
        
        public static readonly RoutedCommand OpenUserManagementWindow = new RoutedCommand();        
        public static readonly RoutedCommand OpenAutomationManagerWindow = new RoutedCommand();
        public static readonly RoutedCommand WorkzoneHistory = new RoutedCommand("WorkzoneHistory", typeof(JamLogicCommands));
        /// <summary>
        /// The named constructor throws if given an empty name or a null owner type. Such a failure
        /// inside a static initializer would surface as a TypeInitializationException and make
        /// every command in the class unusable.
        /// </summary>
        public static readonly RoutedCommand NewFolder = new RoutedCommand("NewFolder", typeof(JamLogicCommands));
        public static readonly RoutedCommand NewSwzFolder = new RoutedCommand("NewSwzFolder", typeof(JamLogicCommands));
        public static readonly RoutedCommand NewDeviceWizard = new RoutedCommand("NewDeviceWizard", typeof(JamLogicCommands));
        /// <summary>
        /// None of these constructors take input gestures, so no command here comes with a keyboard
        /// shortcut. Any shortcut has to be added through a KeyBinding or InputBindings on an
        /// element.
        /// </summary>
        public static readonly RoutedCommand EditRoute = new RoutedCommand("EditRoute", typeof(JamLogicCommands));
        public static readonly RoutedCommand EditCorridor = new RoutedCommand("EditCorridor", typeof(JamLogicCommands));
        /// <summary>
        /// Controls re-ask CanExecute when CommandManager raises RequerySuggested, which mostly
        /// follows input and focus changes. If a command's availability depends on state changed
        /// elsewhere, CommandManager.InvalidateRequerySuggested must be called before the controls
        /// update.
        /// </summary>
        public static readonly RoutedCommand PauseAutomatedTasks = new RoutedCommand("PauseAutomatedTasks", typeof(JamLogicCommands));
        public static readonly RoutedCommand RunAutomatedTasks = new RoutedCommand("RunAutomatedTasks", typeof(JamLogicCommands));
        public static readonly RoutedCommand WatchCamera = new RoutedCommand("WatchCamera", typeof(JamLogicCommands));
        public static readonly RoutedCommand ControlCamera = new RoutedCommand("ControlCamera", typeof(JamLogicCommands));
        public static readonly RoutedCommand GetDeviceStatus = new RoutedCommand("GetDeviceStatus", typeof(JamLogicCommands));
        public static readonly RoutedCommand EditCommunicationSettings = new RoutedCommand("EditCommunicationSettings", typeof(JamLogicCommands));
        public static readonly RoutedCommand ViewStatistics = new RoutedCommand("ViewStatistics", typeof(JamLogicCommands));
        public static readonly RoutedCommand GetModemInformations = new RoutedCommand("GetModemInformations", typeof(JamLogicCommands));
        public static readonly RoutedCommand ShowImage = new RoutedCommand("ShowImage", typeof(JamLogicCommands));
        /// <summary>
        /// Static field initializers run in the order written, but none of these refer to another,
        /// so fields can be reordered or regrouped freely.
        /// </summary>
        public static readonly RoutedCommand DateTimeSetup = new RoutedCommand("DateTimeSetup", typeof(JamLogicCommands));        
        public static readonly RoutedCommand ChangeControllerPasswords = new RoutedCommand("ChangeControllerPasswords", typeof(JamLogicCommands));
        public static readonly RoutedCommand UpdateController = new RoutedCommand("UpdateController", typeof(JamLogicCommands));
        public static readonly RoutedCommand AssignLabels = new RoutedCommand("AssignLabels", typeof(JamLogicCommands));
        public static readonly RoutedCommand EditMaintenanceLogs = new RoutedCommand("EditMaintenanceLogs", typeof(JamLogicCommands));       
        public static readonly RoutedCommand MaintenanceLogsReport = new RoutedCommand("MaintenanceLogsReport", typeof(JamLogicCommands));
        public static readonly RoutedCommand CreateCorridor = new RoutedCommand("CreateCorridor", typeof(JamLogicCommands));
        public static readonly RoutedCommand CreateRoute = new RoutedCommand("CreateRoute", typeof(JamLogicCommands));
        public static readonly RoutedCommand WatchEvents = new RoutedCommand("WatchEvents", typeof(JamLogicCommands));
        public static readonly RoutedCommand ArchiveClone = new RoutedCommand("ArchiveClone", typeof(JamLogicCommands));
        public static readonly RoutedCommand ResetGeofence = new RoutedCommand("ResetGeofence", typeof(JamLogicCommands));
        public static readonly RoutedCommand RegisterDevice = new RoutedCommand("RegisterDevice", typeof(JamLogicCommands));
        public static readonly RoutedCommand UnRegisterDevice = new RoutedCommand("UnRegisterDevice", typeof(JamLogicCommands));
        public static readonly RoutedCommand EditWzdxInfos = new RoutedCommand("EditWzdxInfos", typeof(JamLogicCommands));
        public static readonly RoutedCommand ToggleDeviceOff = new RoutedCommand("ToggleDeviceOff", typeof(JamLogicCommands));
        public static readonly RoutedCommand ClearStatus = new RoutedCommand("ClearStatus", typeof(JamLogicCommands));
        public static readonly RoutedCommand Consignment = new RoutedCommand("Consignment", typeof(JamLogicCommands));


        /// <summary>
        /// No command here declares a parameter type. Whatever CommandParameter a control supplies
        /// reaches the handler as an object in ExecutedRoutedEventArgs.Parameter, and the handler
        /// must cast it.
        /// </summary>
        public static readonly RoutedCommand EditMessage = new RoutedCommand("EditMessage", typeof(JamLogicCommands));
        public static readonly RoutedCommand EditGraphic = new RoutedCommand("EditGraphic", typeof(JamLogicCommands));

        public static readonly RoutedCommand EditSchedule = new RoutedCommand("EditSchedule", typeof(JamLogicCommands));
        public static readonly RoutedCommand EditPhasePlan = new RoutedCommand("EditPhasePlan", typeof(JamLogicCommands));
        public static readonly RoutedCommand EditPhasePlanDevice = new RoutedCommand("EditPhasePlanDevice", typeof(JamLogicCommands));
        public static readonly RoutedCommand EditFlowchart = new RoutedCommand("EditFlowchart", typeof(JamLogicCommands));
        public static readonly RoutedCommand EditWorkflow = new RoutedCommand("EditWorkflow", typeof(JamLogicCommands));
        public static readonly RoutedCommand SmartWorkzoneDesign = new RoutedCommand("SmartWorkzoneDesign", typeof(JamLogicCommands));
        public static readonly RoutedCommand EditMailingLists = new RoutedCommand("EditMailingLists", typeof(JamLogicCommands));
        public static readonly RoutedCommand ImportAnimation = new RoutedCommand("ImportAnimation", typeof(JamLogicCommands));
        public static readonly RoutedCommand ConfigureSwz = new RoutedCommand("ConfigureSwz", typeof(JamLogicCommands));
        public static readonly RoutedCommand StartSwz = new RoutedCommand("StartSwz", typeof(JamLogicCommands));
        public static readonly RoutedCommand StopSwz = new RoutedCommand("StopSwz", typeof(JamLogicCommands));

        public static readonly RoutedCommand EditContactInformation = new RoutedCommand("EditContactInformation", typeof(JamLogicCommands));

        public static readonly RoutedCommand EditWorkzoneProject = new RoutedCommand("EditWorkzoneProject", typeof(JamLogicCommands));
        public static readonly RoutedCommand ViewIntersection = new RoutedCommand("ViewIntersection", typeof(JamLogicCommands));
        public static readonly RoutedCommand ActivatePhasePlan = new RoutedCommand("ActivatePhasePlan", typeof(JamLogicCommands));
        public static readonly RoutedCommand ActivateDefaultMode = new RoutedCommand("ActivateDefaultMode", typeof(JamLogicCommands));
        public static readonly RoutedCommand SendPhasePlan = new RoutedCommand("SendPhasePlan", typeof(JamLogicCommands));
        public static readonly RoutedCommand SendPtssSchedule = new RoutedCommand("SendPtssSchedule", typeof(JamLogicCommands));
        public static readonly RoutedCommand SetDadActive = new RoutedCommand("SetDadActive", typeof(JamLogicCommands));
        public static readonly RoutedCommand SetDadOff = new RoutedCommand("SetDadOff", typeof(JamLogicCommands));
        public static readonly RoutedCommand ConfigureDad = new RoutedCommand("ConfigureDad", typeof(JamLogicCommands));
        public static readonly RoutedCommand DownloadRadarLogs = new RoutedCommand("DownloadRadarLogs", typeof(JamLogicCommands));
        public static readonly RoutedCommand GetTrafficStatistics = new RoutedCommand("GetTrafficStatistics", typeof(JamLogicCommands));
        public static readonly RoutedCommand SetupRadar = new RoutedCommand("SetupRadar", typeof(JamLogicCommands));
        /// <summary>
        /// Unlike most fields, this one is a RoutedUICommand and so also carries Text, here Rename.
        /// A MenuItem bound to it with no Header shows that text. Because the field is typed
        /// RoutedCommand, reading Text needs a cast.
        /// </summary>
        public static readonly RoutedCommand Rename = new RoutedUICommand("Rename", "Rename", typeof(JamLogicCommands));
        public static readonly RoutedCommand Share = new RoutedCommand("Share", typeof(JamLogicCommands));
        public static readonly RoutedCommand ChangeOwnership = new RoutedCommand("ChangeOwnership", typeof(JamLogicCommands));
        /// <summary>
        /// This is distinct from ApplicationCommands.Delete even though both are named Delete. A
        /// binding for that built-in command does not run for this one, and the reverse holds too.
        /// </summary>
        public static readonly RoutedCommand Delete = new RoutedCommand("Delete", typeof(JamLogicCommands));
        public static readonly RoutedCommand DeleteFolder = new RoutedCommand("DeleteFolder", typeof(JamLogicCommands));
        public static readonly RoutedCommand SnmpSecurity = new RoutedCommand("SnmpSecurity", typeof(JamLogicCommands));
        public static readonly RoutedCommand GetStatus = new RoutedCommand("GetStatus", typeof(JamLogicCommands));
        public static readonly RoutedCommand ActivateMessage = new RoutedCommand("ActivateMessage", typeof(JamLogicCommands));
        public static readonly RoutedCommand ActivateGraphic = new RoutedCommand("ActivateGraphic", typeof(JamLogicCommands));
        public static readonly RoutedCommand ActivateAnimation = new RoutedCommand("ActivateAnimation", typeof(JamLogicCommands));
        public static readonly RoutedCommand BlankSign = new RoutedCommand("BlankSign", typeof(JamLogicCommands));
        public static readonly RoutedCommand ActivateSchedule = new RoutedCommand("ActivateSchedule", typeof(JamLogicCommands));
        public static readonly RoutedCommand FullMaintenance = new RoutedCommand("FullMaintenance", typeof(JamLogicCommands));
        public static readonly RoutedCommand DefaultMessageParameters = new RoutedCommand("DefaultMessageParameters", typeof(JamLogicCommands));
        public static readonly RoutedCommand DefaultParametersSetup = new RoutedCommand("DefaultParametersSetup", typeof(JamLogicCommands));
        public static readonly RoutedCommand BrightnessSetup = new RoutedCommand("BrightnessSetup", typeof(JamLogicCommands));
        public static readonly RoutedCommand MessageOverride = new RoutedCommand("MessageOverride", typeof(JamLogicCommands));
        public static readonly RoutedCommand StopMessageOverride = new RoutedCommand("StopMessageOverride", typeof(JamLogicCommands));
        public static readonly RoutedCommand EventLogConfiguration = new RoutedCommand("EventLogConfiguration", typeof(JamLogicCommands));
        public static readonly RoutedCommand UsbDataProfile = new RoutedCommand("UsbDataProfile", typeof(JamLogicCommands));
        public static readonly RoutedCommand DeadBeatSoftware = new RoutedCommand("DeadBeatSoftware", typeof(JamLogicCommands));
        public static readonly RoutedCommand BankManager = new RoutedCommand("BankManager", typeof(JamLogicCommands));

        //Speedtrailer Commands
        public static readonly RoutedCommand SetSignDisplayOn = new RoutedCommand("SetSignDisplayOn", typeof(JamLogicCommands));
        public static readonly RoutedCommand SetSignDisplayOff = new RoutedCommand("SetSignDisplayOff", typeof(JamLogicCommands));



        //HAR Commands
        public static readonly RoutedCommand ActivateHarAudio = new RoutedCommand("ActivateHarAudio", typeof(JamLogicCommands));
        public static readonly RoutedCommand HarOverride = new RoutedCommand("HarOverride", typeof(JamLogicCommands));
        public static readonly RoutedCommand StopHarOverride = new RoutedCommand("StopHarOverride", typeof(JamLogicCommands));
        public static readonly RoutedCommand FeedbackHarAudio = new RoutedCommand("FeedbackHarAudio", typeof(JamLogicCommands));
        public static readonly RoutedCommand ListenHarAudio = new RoutedCommand("ListenHarAudio", typeof(JamLogicCommands));

        //Reset Box Commands
        public static readonly RoutedCommand ResetBoxRestart = new RoutedCommand("RebootDevice", typeof(JamLogicCommands));
        public static readonly RoutedCommand ResetBoxSetup = new RoutedCommand("ResetBoxSetup", typeof(JamLogicCommands));

        //Export Speedtrailner Commands
        public static readonly RoutedCommand SpeedTrailerTriggers = new RoutedCommand("SpeedTrailerTriggers", typeof(JamLogicCommands));
        public static readonly RoutedCommand SpeedTrailerExportBitmaps = new RoutedCommand("SpeedTrailerExportBitmaps", typeof(JamLogicCommands));

        public static readonly RoutedCommand ExportMessages = new RoutedCommand("ExportMessages", typeof(JamLogicCommands));
        public static readonly RoutedCommand UploadMessages = new RoutedCommand("UploadMessages", typeof(JamLogicCommands));

        public static readonly RoutedCommand ActivateDefaultMessage = new RoutedCommand("ActivateDefaultMessage", typeof(JamLogicCommands));
        public static readonly RoutedCommand ChangeDefaultMessage = new RoutedCommand("ChangeDefaultMessage", typeof(JamLogicCommands));
        public static readonly RoutedCommand BlankDefaultMessage = new RoutedCommand("BlankDefaultMessage", typeof(JamLogicCommands));

        //CITS Commands
        public static readonly RoutedCommand TurnOn = new RoutedCommand("TurnOn", typeof(JamLogicCommands));
        public static readonly RoutedCommand TurnOnFor = new RoutedCommand("TurnOnFor", typeof(JamLogicCommands));
        public static readonly RoutedCommand TurnOff = new RoutedCommand("TurnOff", typeof(JamLogicCommands));

        /// <summary>
        /// This field and the six after it record JamLogicCommand, a type distinct from this class,
        /// as OwnerType. A filter on OwnerType equal to typeof(JamLogicCommands) leaves these seven
        /// out.
        /// </summary>
        public static readonly RoutedCommand SetupPushNotification = new RoutedCommand("SetupPushNotification", typeof(JamLogicCommand));
        public static readonly RoutedCommand PushDeviceReboot = new RoutedCommand("RebootDevice", typeof(JamLogicCommand));
        /// <summary>
        /// Its Name is Synchronize, not the field name.
        /// </summary>
        public static readonly RoutedCommand PushDeviceSync = new RoutedCommand("Synchronize", typeof(JamLogicCommand));
        public static readonly RoutedCommand ManageSwzModeOverride = new RoutedCommand("ManageSwzModeOverride", typeof(JamLogicCommand));
        public static readonly RoutedCommand ManagePushDebugMode = new RoutedCommand("ManagePushDebugMode", typeof(JamLogicCommand));
        public static readonly RoutedCommand UpdatePusherFirmware = new RoutedCommand("UpdatePusherFirmware", typeof(JamLogicCommand));
        public static readonly RoutedCommand UpdatePushersFirmware = new RoutedCommand("UpdatePushersFirmware", typeof(JamLogicCommand));
        /// <summary>
        /// Owner type returns to JamLogicCommands here. As a RoutedUICommand, it holds the same
        /// spaced label as both Name and Text, and a MenuItem with no Header displays that label.
        /// </summary>
        public static readonly RoutedCommand ChangeMacAddress = new RoutedUICommand("Change Mac Address", "Change Mac Address", typeof(JamLogicCommands));

        public static readonly RoutedCommand ViewDetails  = new RoutedCommand("ViewDetails", typeof(JamLogicCommands));
        /// <summary>
        /// This is another RoutedUICommand, so its menu label comes from Text. As with Rename, the
        /// RoutedCommand field type hides Text until the field is cast.
        /// </summary>
        public static readonly RoutedCommand MigrateVpnSylavio = new RoutedUICommand("Migrate To Sylavio VPN", "Migrate To Sylavio VPN", typeof(JamLogicCommands));
        #endregion
    }
}

/*
 * Supplies the fixed sets of routed commands for right-click menus, in three groups: one for
 * individual devices, one for folders and one for containers. Each getter builds and returns a new
 * list of command objects drawn from JamLogicCommands and, for clipboard actions, from WPF's
 * built-in ApplicationCommands. These methods keep no state on the view model, so they can be
 * called in any order and as often as needed. The groups differ in which commands they carry:
 * folders and containers get clipboard commands, while the device list has none.
 */
using System.Collections.Generic;
using System.Windows.Input;
using BelteDex.JamLogic.Client.WpfInterface.Commands;

namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels
{
    /// <summary>
    /// ViewModel class for the context menu.
    /// </summary>
    public class ContextMenuViewModel : ToolbarViewModel
    {
        /// <summary>
        /// Gets the context menu commands.
        /// </summary>
        /// <returns>A collection of RoutedCommand objects representing the context menu commands.</returns>
        public IEnumerable<RoutedCommand> GetContextMenuCommands()
        {
            // A fresh List is allocated on every call, so a caller that adds, removes or reorders
            // entries changes only its own copy, and the next call returns the full set again.
            // Entries come back in exactly the order written here, from Consignment through
            // Delete. Nothing here filters them by device type, permissions or whether a command
            // can currently execute, so any narrowing is left to the caller or to each
            // RoutedCommand's CanExecute routing.
            return new List<RoutedCommand>
            {
                JamLogicCommands.Consignment,
                JamLogicCommands.ResetGeofence,
                JamLogicCommands.GetDeviceStatus,
                JamLogicCommands.EditCommunicationSettings,
                JamLogicCommands.ViewStatistics,
                JamLogicCommands.SetDadActive,
                JamLogicCommands.SetDadOff,
                JamLogicCommands.ConfigureDad,
                JamLogicCommands.EditMessage,
                JamLogicCommands.ActivateMessage,
                JamLogicCommands.BlankSign,
                JamLogicCommands.EditGraphic,
                JamLogicCommands.ViewIntersection,
                JamLogicCommands.EditPhasePlanDevice,
                JamLogicCommands.ActivateGraphic,
                JamLogicCommands.ActivateAnimation,
                JamLogicCommands.ActivatePhasePlan,
                JamLogicCommands.SendPhasePlan,
                JamLogicCommands.ActivateDefaultMode,
                JamLogicCommands.EditSchedule,
                JamLogicCommands.ActivateSchedule,
                JamLogicCommands.SendPtssSchedule,
                JamLogicCommands.BrightnessSetup,
                JamLogicCommands.FullMaintenance,
                JamLogicCommands.DateTimeSetup,
                JamLogicCommands.SnmpSecurity,
                JamLogicCommands.DeadBeatSoftware,
                JamLogicCommands.DefaultMessageParameters,
                JamLogicCommands.ActivateDefaultMessage,
                JamLogicCommands.ChangeDefaultMessage,
                JamLogicCommands.BlankDefaultMessage,
                JamLogicCommands.DefaultParametersSetup,
                JamLogicCommands.MessageOverride,
                JamLogicCommands.StopMessageOverride,
                JamLogicCommands.UsbDataProfile,
                JamLogicCommands.EventLogConfiguration,
                JamLogicCommands.EditCorridor,
                JamLogicCommands.WatchEvents,
                JamLogicCommands.BankManager,
                JamLogicCommands.ImportAnimation,
                JamLogicCommands.SetSignDisplayOn,
                JamLogicCommands.SetSignDisplayOff,
                JamLogicCommands.EditWzdxInfos,
                JamLogicCommands.ToggleDeviceOff,
                JamLogicCommands.SetupRadar,
                JamLogicCommands.DownloadRadarLogs,
                JamLogicCommands.SetupPushNotification,
                JamLogicCommands.PushDeviceReboot,
                JamLogicCommands.PushDeviceSync,
                JamLogicCommands.ManageSwzModeOverride,
                JamLogicCommands.ManagePushDebugMode,
                JamLogicCommands.UpdatePusherFirmware,
                JamLogicCommands.ResetBoxRestart,
                JamLogicCommands.ResetBoxSetup,
                JamLogicCommands.SpeedTrailerTriggers,
                JamLogicCommands.SpeedTrailerExportBitmaps,
                JamLogicCommands.ActivateHarAudio,
                JamLogicCommands.HarOverride,
                JamLogicCommands.StopHarOverride,
                JamLogicCommands.FeedbackHarAudio,
                JamLogicCommands.ListenHarAudio,
                JamLogicCommands.ShowImage,
                JamLogicCommands.WatchCamera,
                JamLogicCommands.ControlCamera,
                JamLogicCommands.TurnOn,
                JamLogicCommands.TurnOnFor,
                JamLogicCommands.TurnOff,
                JamLogicCommands.ViewDetails,
                JamLogicCommands.Share,
                JamLogicCommands.ChangeOwnership,
                JamLogicCommands.RunAutomatedTasks,
                JamLogicCommands.PauseAutomatedTasks,
                JamLogicCommands.Rename,
                JamLogicCommands.AssignLabels,
                JamLogicCommands.ChangeMacAddress,
                JamLogicCommands.RegisterDevice,
                JamLogicCommands.UnRegisterDevice,
                JamLogicCommands.EditMaintenanceLogs,
                JamLogicCommands.MaintenanceLogsReport,
                JamLogicCommands.ArchiveClone,
                JamLogicCommands.ClearStatus,
                JamLogicCommands.Delete,
            };
        }

        /// <summary>
        /// Gets the context menu folder commands.
        /// </summary>
        /// <returns>A collection of RoutedCommand objects representing the context menu folder commands.</returns>
        public IEnumerable<RoutedCommand> GetContextMenuFolderCommands()
        {
            // Folder entries mix JamLogicCommands with ApplicationCommands.Cut and Paste, which
            // are WPF's built-in instances with their own default key gestures. Copy is left out
            // here, unlike in the container list. Removal uses DeleteFolder rather than the Delete
            // command used for devices and containers, while Share and Rename are the same members
            // that appear in the other lists.
            return new List<RoutedCommand>
            {
                JamLogicCommands.NewFolder,
                JamLogicCommands.NewSwzFolder,
                JamLogicCommands.Share,
                ApplicationCommands.Cut,
                ApplicationCommands.Paste,
                JamLogicCommands.Rename,
                JamLogicCommands.DeleteFolder,
                JamLogicCommands.ExportMessages,
                JamLogicCommands.UploadMessages,
                JamLogicCommands.ConfigureSwz,
                JamLogicCommands.StartSwz,
                JamLogicCommands.StopSwz,
                JamLogicCommands.EditContactInformation,
                JamLogicCommands.EditWorkzoneProject,
            };
        }

        /// <summary>
        /// Gets the context menu container commands.
        /// </summary>
        /// <returns>A collection of RoutedCommand objects representing the context menu container commands.</returns>
        public IEnumerable<RoutedCommand> GetContextMenuContainerCommands()
        {
            // Containers get the smallest set: sharing, ownership change, the three clipboard
            // commands, Rename and Delete. Cut, Copy and Paste are WPF's shared
            // ApplicationCommands instances, so a single CommandBinding for, say,
            // ApplicationCommands.Copy handles the entry from this list as well as any other place
            // that command is used.
            return new List<RoutedCommand>
            {
                JamLogicCommands.Share,
                JamLogicCommands.ChangeOwnership,
                ApplicationCommands.Cut,
                ApplicationCommands.Copy,
                ApplicationCommands.Paste,
                JamLogicCommands.Rename,
                JamLogicCommands.Delete,
            };
        }
    }
}

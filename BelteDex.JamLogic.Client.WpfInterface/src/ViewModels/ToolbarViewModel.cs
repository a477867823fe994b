/*
 * Builds nine named groups of routed commands, a common group plus eight more, and exposes each
 * one as a sequence. All the lists are filled once in the constructor from static JamLogicCommands
 * members. Nothing here executes a command or decides whether it can run; that is left to whatever
 * handles the routed commands.
 */
using System.Collections.Generic;
using ReactiveUI;
using BelteDex.JamLogic.Client.WpfInterface.Commands;
using BelteDex.JamLogic.Client.WpfInterface.Infrastructure;

namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels;

/// <summary>
/// Apart from its ReactiveObject base, the class holds no state other than the nine command lists.
/// </summary>
public class ToolbarViewModel : ReactiveObject, IUserControlViewModel
{
    /// <summary>
    /// Each view model gets its own new List instances, but the commands in them are the static
    /// JamLogicCommands objects, so every instance refers to the same command objects.
    /// </summary>
    public ToolbarViewModel()
    {
        // List keeps insertion order, so this order is the order consumers get when they enumerate
        // the group. To add a command, put it in the matching group here.
        CommonCommands = new List<System.Windows.Input.RoutedCommand>
        {
            JamLogicCommands.NewDeviceWizard,
            JamLogicCommands.NewFolder,
            JamLogicCommands.EditCommunicationSettings,
            JamLogicCommands.Share,
            JamLogicCommands.EditCorridor,
            JamLogicCommands.Delete,
            JamLogicCommands.DeleteFolder,
            JamLogicCommands.EditFlowchart,
            JamLogicCommands.EditWorkflow,
            JamLogicCommands.SmartWorkzoneDesign,
            JamLogicCommands.OpenActionsLogWindow,
            JamLogicCommands.ViewStatistics,
            JamLogicCommands.EditMailingLists,
            JamLogicCommands.GetDeviceStatus,
            JamLogicCommands.GetModemInformations,
            JamLogicCommands.DateTimeSetup
        };

        VmsCommands = new List<System.Windows.Input.RoutedCommand>
        {
            JamLogicCommands.EditMessage,
            JamLogicCommands.ActivateMessage,
            JamLogicCommands.BlankSign,
            JamLogicCommands.EditGraphic,
            JamLogicCommands.ActivateGraphic,
            JamLogicCommands.EditSchedule,
            JamLogicCommands.ActivateSchedule,
            JamLogicCommands.BrightnessSetup,
            JamLogicCommands.FullMaintenance,
            JamLogicCommands.SnmpSecurity,
            JamLogicCommands.DeadBeatSoftware,
            JamLogicCommands.DefaultMessageParameters,
            JamLogicCommands.DefaultParametersSetup,
            JamLogicCommands.MessageOverride,
            JamLogicCommands.StopMessageOverride,
            JamLogicCommands.UsbDataProfile,
            JamLogicCommands.EventLogConfiguration
        };

        RadarCommands = new List<System.Windows.Input.RoutedCommand>
        {
            JamLogicCommands.SetupRadar,
            JamLogicCommands.DownloadRadarLogs
        };

        CameraCommands = new List<System.Windows.Input.RoutedCommand>
        {
            JamLogicCommands.ShowImage,
            JamLogicCommands.ControlCamera
        };

        DefaultMessageCommands = new List<System.Windows.Input.RoutedCommand>
        {
            JamLogicCommands.ActivateDefaultMessage,
            JamLogicCommands.ChangeDefaultMessage,
            JamLogicCommands.BlankDefaultMessage
        };
        
        HarCommands = new List<System.Windows.Input.RoutedCommand>
        {
            JamLogicCommands.ActivateHarAudio,
            JamLogicCommands.HarOverride,
            JamLogicCommands.StopHarOverride,
            JamLogicCommands.FeedbackHarAudio
        };
        
        // EditSchedule is also in VmsCommands, so one command object belongs to two groups.
        // Removing it from one group leaves it in the other.
        PtssCommands = new List<System.Windows.Input.RoutedCommand>
        {
            JamLogicCommands.ViewIntersection,
            JamLogicCommands.EditPhasePlan,
            JamLogicCommands.ActivatePhasePlan,
            JamLogicCommands.SendPhasePlan,
            JamLogicCommands.ActivateDefaultMode,
            JamLogicCommands.EditSchedule,
            JamLogicCommands.SendPtssSchedule,
            JamLogicCommands.BankManager
        };
        
        DadCommands = new List<System.Windows.Input.RoutedCommand>()
        {
            JamLogicCommands.SetDadActive,
            JamLogicCommands.SetDadOff,
            JamLogicCommands.ConfigureDad
        };
        
        AnimationCommands = new List<System.Windows.Input.RoutedCommand>()
        {
            JamLogicCommands.ActivateAnimation,
            JamLogicCommands.ImportAnimation
        };
    }
    
    /// <summary>
    /// These are auto-properties. A derived class may replace a group through the protected setter,
    /// but that assignment raises no ReactiveUI property-change notification, so consumers that
    /// already read the old sequence are not told of the change.
    /// </summary>
    public IEnumerable<System.Windows.Input.RoutedCommand> CommonCommands { get; protected set; }
    public IEnumerable<System.Windows.Input.RoutedCommand> VmsCommands { get; protected set; }
    public IEnumerable<System.Windows.Input.RoutedCommand> RadarCommands { get; protected set; }
    public IEnumerable<System.Windows.Input.RoutedCommand> CameraCommands { get; protected set; }
    public IEnumerable<System.Windows.Input.RoutedCommand> HarCommands { get; protected set; }
    public IEnumerable<System.Windows.Input.RoutedCommand> PtssCommands { get; protected set; }
    public IEnumerable<System.Windows.Input.RoutedCommand> DadCommands { get; protected set; }
    public IEnumerable<System.Windows.Input.RoutedCommand> DefaultMessageCommands { get; protected set; }
    /// <summary>
    /// The declared type is IEnumerable, so it offers no Add or Remove, even though each stored
    /// object is a List.
    /// </summary>
    public IEnumerable<System.Windows.Input.RoutedCommand> AnimationCommands { get; protected set; }
}

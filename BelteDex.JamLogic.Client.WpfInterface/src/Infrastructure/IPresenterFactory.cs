/*
 * Declares the factory that builds the application's windows, with one member per window. Every
 * member after PresentUserControl returns an IWindow, which offers ShowModal, ShowModeless and
 * CloseWindow, and DestroyWindow accepts that same handle back. Most members take a dedicated
 * argument object describing what the window should work on. Members with no parameter build their
 * window without any caller input. Several windows share one argument type, so the method called,
 * not the argument passed, decides which window is built.
 */
using System;
using System.Windows.Controls;
using BelteDex.JamLogic.Client.WpfInterface.ViewModels.Arguments;
using Window = System.Windows.Window;

namespace BelteDex.JamLogic.Client.WpfInterface.Infrastructure
{
    public interface IPresenterFactory
    {
        /// <summary>
        /// Accepts the IWindow handle that any of the window-building members below returned.
        /// </summary>
        void DestroyWindow(IWindow window);
        /// <summary>
        /// Unlike the other members, this one returns a WPF UserControl rather than an IWindow. It
        /// selects what to build by a view-model Type instead of by an argument object.
        /// </summary>
        UserControl PresentUserControl(Type viewModelType);
        /// <summary>
        /// Takes no parameter, so nothing the caller supplies shapes the main window it builds; the
        /// same holds for every other parameterless member here.
        /// </summary>
        IWindow PresentMainWindow();
        IWindow PresentMessageEditorWindow(MessageEditorArgs args);
        IWindow PresentGraphicEditorWindow(GraphicEditorArgs args);
        IWindow PresentPasswordWindow();
        IWindow PresentEditStringWindow(EditStringArgs args);
        IWindow PresentActionLogsWindow();
        IWindow PresentExplorerWindow(ExplorerArgs args);
        IWindow PresentDeviceStatisticsWindow(DeviceStatisticsArgs args);
        IWindow PresentDeviceStatisticsParametersWindow(DeviceStatisticsParametersArgs args);
        IWindow PresentPickerWindow(PickerArgs args);
        IWindow PresentDevicePickerWindow(DevicePickerArgs args);
        IWindow PresentImportGraphicWindow(ImportGraphicArgs args);
        IWindow PresentRadarDataLoggerSettingsWindow(RadarDataLoggerSettingsArgs args);
        /// <summary>
        /// DeviceListArgs is shared with PresentBankManagerWindow, PresentAfadDetailsWindow,
        /// PresentViewIntersectionWindow and PresentConfigureDadWindow, so one argument object of
        /// that type fits any of those five calls.
        /// </summary>
        IWindow PresentPushDeviceSettingsWindow(DeviceListArgs args);
        IWindow PresentConfirmDisplayMessageWindow(ConfirmDisplayMessageArgs args);
        /// <summary>
        /// PresentConfirmDisplayMessageWindow and this member take the same
        /// ConfirmDisplayMessageArgs type, so the method called is what picks between the two
        /// windows.
        /// </summary>
        IWindow PresentDisplayMessageWindow(ConfirmDisplayMessageArgs args);
        IWindow PresentDefaultMessageParametersWindow(DefaultMessageParametersArgs args);
        IWindow PresentChooseEnterpriseWindow(ChooseEnterpriseArgs args);
        IWindow PresentShareEditorWindow(ShareEditorArgs args);
        IWindow PresentBrightnessSetupWindow(BrightnessSetupArgs args);
        IWindow PresentUsbRadarLoggerWindow();
        IWindow PresentDateTimeSetupWindow(DateTimeSetupArgs args);
        IWindow PresentMailingListsEditorWindow(MailingListsArgs args);
        IWindow PresentSnmpSecurityWindow(SnmpSecurityArgs args);
        IWindow PresentUsbRadarLoggerSetupWindow();
        IWindow PresentDbsManagerWindow(DbsManagerArgs args);
        IWindow PresentUsbDataProfileWindow(UsbDataProfileArgs args);
        IWindow PresentLicensesManagerWindow();
        IWindow PresentDefaultMessagesVmsWindow(DefaultMessagesVmsArgs args);
        IWindow PresentChangeControllerPasswordsWindow();
        IWindow PresentUpdateControllerWindow();
        IWindow PresentPathEditorWindow(PathEditorArgs args);
        IWindow PresentWazeCustomMessageSelectorWindow(WazeCustomMessageSelectorArgs args);
        IWindow PresentRouteEditorWindow(RouteEditorArgs args);
        IWindow PresentRouteWindow(RouteArgs args);
        IWindow PresentDevicePositionWindow(DevicePosArgs args);
        IWindow PresentCorridorEditorWindow(CorridorEditorArgs args);
        IWindow PresentMessageOverrideWindow(MessageOverrideArgs args);
        IWindow PresentSecurityManagerWindow(SecurityManagerArgs args);
        IWindow PresentResetPasswordWindow(ResetPasswordArgs args);
        IWindow PresentAutomationManagerWindow();
        IWindow PresentChangePasswordWindow();
        IWindow PresentResetBoxSetupWindow(ResetBoxSetupArgs args);
        IWindow PresentRegResetBoxSetupWindow(RegResetBoxSetupArgs args);
        IWindow PresentEditDateTimeWindow(EditDateTimeArgs args);
        IWindow PresentEditTimeSpanWindow(EditTimeSpanArgs args);
        IWindow PresentMaintenanceParametersWindow(MaintenanceParametersArgs args);
        IWindow PresentEventLogConfigurationWindow(EventLogConfigurationArgs args);
        /// <summary>
        /// Reuses DevicePickerArgs from PresentDevicePickerWindow, so one argument type serves both
        /// the device picker and this restore window.
        /// </summary>
        IWindow PresentRestoreContainerWindow(DevicePickerArgs args);
        IWindow PresentEditLabelsWindow(EditLabelsArgs args);
        IWindow PresentChooseAudioFileWindow(ChooseAudioFileArgs args);
        IWindow PresentMaintenanceLogEditorWindow(MaintenanceLogEditorArgs args);
        IWindow PresentMaintenanceLogReportWindow(MaintenanceLogReportArgs args);
        IWindow PresentLockTemplatesWindow();
        IWindow PresentDeviceListManagerWindow(DeviceListManagerArgs args);
        IWindow PresentPhasePlanEditorWindow(PhasePlanEditorArgs args);
        IWindow PresentTldPatternSelectionWindow();
        IWindow PresentPhasePlanEditorPreemptionWindow(PhasePlanEditorPhaseArgs args);
        /// <summary>
        /// The preemption and advance-warning windows each take their own argument type,
        /// PhasePlanEditorPhaseArgs and PhasePlanEditorPhasePlanArgs. Both differ from the
        /// PhasePlanEditorArgs of PresentPhasePlanEditorWindow, so the compiler rejects passing
        /// arguments meant for one of these windows to another.
        /// </summary>
        IWindow PresentPhasePlanEditorAdvanceWarningWindow(PhasePlanEditorPhasePlanArgs args);
        IWindow PresentSmtpConfigurationWindow(SmtpConfigurationArgs args);
        IWindow PresentReportEditorWindow();
        IWindow PresentProgramSchedulerManagerWindow(ProgramSchedulerManagerArgs args);
        IWindow PresentSpeedTrailerEditorWindow(SpeedTrailerEditorArgs args);
        IWindow PresentConfigureRoadEventReportScheduleWindow();
        IWindow PresentWatchCorridorWindow(WatchCorridorArgs args);
        IWindow PresentScheduleReportWindow();
        IWindow PresentBankManagerWindow(DeviceListArgs args);
        IWindow PresentImageViewerWindow(ImageViewerArgs args);
        IWindow PresentArchiveCloneWindow();
        IWindow PresentServiceHealthStatusWindow(ServiceHealthStatusArgs args);
        IWindow PresentConfigureSwzWindow(ConfigureSwzArgs args);
        /// <summary>
        /// Shares ConfigureSwzArgs with PresentConfigureSwzWindow, so the method chosen, not the
        /// argument, selects the admin variant.
        /// </summary>
        IWindow PresentConfigureSwzAdminWindow(ConfigureSwzArgs args);
        IWindow PresentChooseGPSPositionWindow(ChooseGPSPositionArgs args);
        IWindow PresentMfiSwzModeOverrideWindow(MfiSwzModeOverrideArgs args);
        IWindow PresentUpdatePusherFirmwareWindow(UpdatePusherFirmwareArgs args);
        IWindow PresentUpdatePushersFirmwareWindow();
        IWindow PresentPushDebugModeWindow(PushDebugModeArgs args);
        IWindow PresentDebugTaskDetailsWindow();
        IWindow PresentEditContactInformationWindow(EditContactInformationArgs args);
        IWindow PresentEditWorkzoneProjectWindow(EditWorkzoneProjectArgs args);
        /// <summary>
        /// Takes the same EditWzdxInfosArgs type that
        /// IViewModelFactory.CreateEditWzdxInfosControlViewModel accepts.
        /// </summary>
        IWindow EditWzdxInfosWindow(EditWzdxInfosArgs args);
        IWindow PresentWorkzoneHistoryWindow();
        IWindow PresentSwzDesignWindow(SwzDesignArgs args);
        IWindow PresentSwzDesignProgramsWindow(SwzDesignProgramsArgs args);
        IWindow PresentSpeedTrailerWindow(SpeedTrailerArgs args);
        IWindow PresentAfadDetailsWindow(DeviceListArgs args);
        IWindow PresentSasTypeSelectorWindow(SasTypeSelectorArgs args);
        IWindow PresentAdvancedSearchWindow(AdvancedSearchArgs args);
        IWindow PresentUpdateWindow();
        IWindow PresentViewIntersectionWindow(DeviceListArgs args);
        IWindow PresentWebBrowserWindow();
        IWindow PresentFeedManagerWindow(FeedManagerArgs args);
        IWindow PresentConfigureDadWindow(DeviceListArgs args);
    }
}

/*
 * Handles each window request of the presenter contract in one of three ways: it builds the window
 * by reflection in Present, builds MainWindow directly, or throws a NotSupportedException that
 * names the window. The factory keeps no state of its own. It depends on JlContext.ViewModels to
 * create and destroy view models, and it routes every close back through JlContext.Presenters, so
 * both must be set before the first window opens, as App does at startup. Windows come back
 * unshown, which lets a caller such as App set view model data first and then call ShowModeless.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using BelteDex.JamLogic.Client.WpfInterface.ViewModels.Arguments;

namespace BelteDex.JamLogic.Client.WpfInterface.Infrastructure
{
    /// <summary>
    /// Opens the windows of 005's Views. Each window takes its view model in its constructor; the
    /// view model is created by name through JlContext.ViewModels with the Args given. Windows
    /// named by this contract but not in this code throw NotSupportedException.
    /// </summary>
    public class PresenterFactory : IPresenterFactory
    {
        /// <summary>
        /// Builds the view model the window's constructor takes, then the window; the window is
        /// not shown. Once closed, the window is taken back through DestroyWindow, which releases
        /// its view model.
        /// </summary>
        private static IWindow Present<TWindow>(ViewModelArgs args = null) where TWindow : IWindow
        {
            // Single throws InvalidOperationException unless the window type has exactly one
            // public constructor; a second public constructor, even a parameterless one, breaks
            // every window opened this way.
            var constructor = typeof(TWindow).GetConstructors().Single();
            // The constructor must take exactly one parameter, and that parameter's declared type
            // decides which view model is made, whatever type of Args the caller passes.
            var viewModelType = constructor.GetParameters().Single().ParameterType;
            // Only the simple type name is passed, so a constructor taking FooViewModel asks for
            // "FooViewModel"; view model types that share a name in different namespaces cannot be
            // told apart here. Args is null for windows opened without arguments.
            var viewModel = JlContext.ViewModels.Create(viewModelType.Name, args);
            // ConstructorInfo.Invoke wraps an exception thrown by the window's constructor in
            // TargetInvocationException, with the original as InnerException. The next line casts
            // the window to Window to hook Closed, so TWindow must derive from Window as well as
            // implement IWindow.
            var window = (IWindow)constructor.Invoke(new object[] { viewModel });
            ((Window)window).Closed += (_, _) => JlContext.Presenters.DestroyWindow(window);
            // The Closed hook calls DestroyWindow through JlContext.Presenters rather than this
            // instance, so whichever factory JlContext holds when the window closes releases the
            // view model.
            return window;
        }

        /// <summary>
        /// Returns the exception rather than throwing it, so each caller writes throw
        /// NotInThisCode(...); the stack trace then starts in that Present method, and the compiler
        /// sees the method end without returning.
        /// </summary>
        private static NotSupportedException NotInThisCode(string windowName)
        {
            // The message only names the window passed in; there is no argument check, so a null
            // name just leaves a blank in the text.
            return new NotSupportedException($"The window {windowName} is not in this code.");
        }

        /// <summary>
        /// Closes the window and releases its view model.
        /// </summary>
        public void DestroyWindow(IWindow window)
        {
            // The data context is read before the window closes. The as cast yields null when the
            // data context is not an IViewModel, and then only the window closes. This method is
            // reached both from callers and from the Closed hook that Present adds.
            var viewModel = window.GetDataContext() as IViewModel;
            window.CloseWindow();
            if (viewModel != null)
            {
                // The view model is released only after CloseWindow has returned, so the window is
                // never left open with a released view model.
                JlContext.ViewModels.Destroy(viewModel);
            }
        }

        /// <summary>
        /// No view model of this code has a user control view built from its type.
        /// </summary>
        public UserControl PresentUserControl(Type viewModelType)
        {
            // Throws for every type. A null viewModelType fails first with NullReferenceException
            // while the message is built, since Name is read on it.
            throw new NotSupportedException($"No user control view for {viewModelType.Name} is in this code.");
        }

        public IWindow PresentMainWindow()
        {
            // Unlike the windows from Present, MainWindow is built with its parameterless
            // constructor; it gets no view model from JlContext.ViewModels and no Closed hook to
            // DestroyWindow. App makes it Application.MainWindow and shows it.
            return new MainWindow();
        }

        public IWindow PresentMessageEditorWindow(MessageEditorArgs args)
        {
            // Throws NotSupportedException each time before args is looked at, so a null args
            // gives the same exception.
            throw NotInThisCode("MessageEditorWindow");
        }

        public IWindow PresentGraphicEditorWindow(GraphicEditorArgs args)
        {
            throw NotInThisCode("GraphicEditorWindow");
        }

        public IWindow PresentPasswordWindow()
        {
            throw NotInThisCode("PasswordWindow");
        }

        public IWindow PresentEditStringWindow(EditStringArgs args)
        {
            throw NotInThisCode("EditStringWindow");
        }

        public IWindow PresentActionLogsWindow()
        {
            throw NotInThisCode("ActionLogsWindow");
        }

        public IWindow PresentExplorerWindow(ExplorerArgs args)
        {
            // Passes args through unchanged; the view model type is chosen by ExplorerWindow's
            // constructor, not by ExplorerArgs.
            return Present<Views.ExplorerWindow>(args);
        }

        public IWindow PresentDeviceStatisticsWindow(DeviceStatisticsArgs args)
        {
            throw NotInThisCode("DeviceStatisticsWindow");
        }

        public IWindow PresentDeviceStatisticsParametersWindow(DeviceStatisticsParametersArgs args)
        {
            throw NotInThisCode("DeviceStatisticsParametersWindow");
        }

        public IWindow PresentPickerWindow(PickerArgs args)
        {
            throw NotInThisCode("PickerWindow");
        }

        public IWindow PresentDevicePickerWindow(DevicePickerArgs args)
        {
            // PresentRestoreContainerWindow also takes DevicePickerArgs, but it builds no window.
            return Present<Views.DevicePickerWindow>(args);
        }

        public IWindow PresentImportGraphicWindow(ImportGraphicArgs args)
        {
            throw NotInThisCode("ImportGraphicWindow");
        }

        public IWindow PresentRadarDataLoggerSettingsWindow(RadarDataLoggerSettingsArgs args)
        {
            throw NotInThisCode("RadarDataLoggerSettingsWindow");
        }

        public IWindow PresentPushDeviceSettingsWindow(DeviceListArgs args)
        {
            // The request is named for push device settings, but the window built is
            // DeviceSettingsWindow, fed with a DeviceListArgs.
            return Present<Views.DeviceSettingsWindow>(args);
        }

        public IWindow PresentConfirmDisplayMessageWindow(ConfirmDisplayMessageArgs args)
        {
            // PresentDisplayMessageWindow below takes the same ConfirmDisplayMessageArgs type but
            // throws.
            return Present<Views.ConfirmDisplayMessageWindow>(args);
        }

        public IWindow PresentDisplayMessageWindow(ConfirmDisplayMessageArgs args)
        {
            throw NotInThisCode("DisplayMessageWindow");
        }

        public IWindow PresentDefaultMessageParametersWindow(DefaultMessageParametersArgs args)
        {
            return Present<Views.DefaultMessageParametersWindow>(args);
        }

        public IWindow PresentChooseEnterpriseWindow(ChooseEnterpriseArgs args)
        {
            return Present<Views.ChooseEnterpriseWindow>(args);
        }

        public IWindow PresentShareEditorWindow(ShareEditorArgs args)
        {
            return Present<Views.ShareEditorWindow>(args);
        }

        public IWindow PresentBrightnessSetupWindow(BrightnessSetupArgs args)
        {
            throw NotInThisCode("BrightnessSetupWindow");
        }

        public IWindow PresentUsbRadarLoggerWindow()
        {
            // With no args, the call uses Present's default, so JlContext.ViewModels.Create
            // receives null as its args.
            return Present<Views.UsbRadarLoggerWindow>();
        }

        public IWindow PresentDateTimeSetupWindow(DateTimeSetupArgs args)
        {
            return Present<Views.DateTimeSetupWindow>(args);
        }

        public IWindow PresentMailingListsEditorWindow(MailingListsArgs args)
        {
            return Present<Views.MailingListsEditorWindow>(args);
        }

        public IWindow PresentSnmpSecurityWindow(SnmpSecurityArgs args)
        {
            return Present<Views.SnmpSecurityWindow>(args);
        }

        public IWindow PresentUsbRadarLoggerSetupWindow()
        {
            return Present<Views.UsbRadarLoggerSetupWindow>();
        }

        public IWindow PresentDbsManagerWindow(DbsManagerArgs args)
        {
            // DbsManagerArgs go straight to the view model factory; Present makes no check of args
            // itself.
            return Present<Views.DbsManagerWindow>(args);
        }

        public IWindow PresentUsbDataProfileWindow(UsbDataProfileArgs args)
        {
            return Present<Views.UsbDataProfileWindow>(args);
        }

        public IWindow PresentLicensesManagerWindow()
        {
            throw NotInThisCode("LicensesManagerWindow");
        }

        public IWindow PresentDefaultMessagesVmsWindow(DefaultMessagesVmsArgs args)
        {
            return Present<Views.DefaultMessagesVmsWindow>(args);
        }

        public IWindow PresentChangeControllerPasswordsWindow()
        {
            return Present<Views.ChangeControllerPasswordsWindow>();
        }

        public IWindow PresentUpdateControllerWindow()
        {
            return Present<Views.UpdateControllerWindow>();
        }

        public IWindow PresentPathEditorWindow(PathEditorArgs args)
        {
            throw NotInThisCode("PathEditorWindow");
        }

        public IWindow PresentWazeCustomMessageSelectorWindow(WazeCustomMessageSelectorArgs args)
        {
            return Present<Views.WazeCustomMessageSelectorWindow>(args);
        }

        public IWindow PresentRouteEditorWindow(RouteEditorArgs args)
        {
            throw NotInThisCode("RouteEditorWindow");
        }

        public IWindow PresentRouteWindow(RouteArgs args)
        {
            throw NotInThisCode("RouteWindow");
        }

        public IWindow PresentDevicePositionWindow(DevicePosArgs args)
        {
            // DevicePosArgs is passed as is; the view model is picked from the parameter type of
            // DevicePositionWindow's constructor.
            return Present<Views.DevicePositionWindow>(args);
        }

        public IWindow PresentCorridorEditorWindow(CorridorEditorArgs args)
        {
            return Present<Views.CorridorEditorWindow>(args);
        }

        public IWindow PresentMessageOverrideWindow(MessageOverrideArgs args)
        {
            throw NotInThisCode("MessageOverrideWindow");
        }

        public IWindow PresentSecurityManagerWindow(SecurityManagerArgs args)
        {
            return Present<Views.SecurityManagerWindow>(args);
        }

        public IWindow PresentResetPasswordWindow(ResetPasswordArgs args)
        {
            return Present<Views.ResetPasswordWindow>(args);
        }

        public IWindow PresentAutomationManagerWindow()
        {
            return Present<Views.AutomationManagerWindow>();
        }

        public IWindow PresentChangePasswordWindow()
        {
            return Present<Views.ChangePasswordWindow>();
        }

        public IWindow PresentResetBoxSetupWindow(ResetBoxSetupArgs args)
        {
            throw NotInThisCode("ResetBoxSetupWindow");
        }

        public IWindow PresentRegResetBoxSetupWindow(RegResetBoxSetupArgs args)
        {
            throw NotInThisCode("RegResetBoxSetupWindow");
        }

        public IWindow PresentEditDateTimeWindow(EditDateTimeArgs args)
        {
            throw NotInThisCode("EditDateTimeWindow");
        }

        public IWindow PresentEditTimeSpanWindow(EditTimeSpanArgs args)
        {
            throw NotInThisCode("EditTimeSpanWindow");
        }

        public IWindow PresentMaintenanceParametersWindow(MaintenanceParametersArgs args)
        {
            return Present<Views.MaintenanceParametersWindow>(args);
        }

        public IWindow PresentEventLogConfigurationWindow(EventLogConfigurationArgs args)
        {
            throw NotInThisCode("EventLogConfigurationWindow");
        }

        public IWindow PresentRestoreContainerWindow(DevicePickerArgs args)
        {
            // Takes DevicePickerArgs like PresentDevicePickerWindow but always throws, naming
            // RestoreContainerWindow.
            throw NotInThisCode("RestoreContainerWindow");
        }

        public IWindow PresentEditLabelsWindow(EditLabelsArgs args)
        {
            throw NotInThisCode("EditLabelsWindow");
        }

        public IWindow PresentChooseAudioFileWindow(ChooseAudioFileArgs args)
        {
            return Present<Views.ChooseAudioFileWindow>(args);
        }

        public IWindow PresentMaintenanceLogEditorWindow(MaintenanceLogEditorArgs args)
        {
            return Present<Views.MaintenanceLogEditorWindow>(args);
        }

        public IWindow PresentMaintenanceLogReportWindow(MaintenanceLogReportArgs args)
        {
            return Present<Views.MaintenanceLogReportWindow>(args);
        }

        public IWindow PresentLockTemplatesWindow()
        {
            throw NotInThisCode("LockTemplatesWindow");
        }

        public IWindow PresentDeviceListManagerWindow(DeviceListManagerArgs args)
        {
            return Present<Views.DeviceListManagerWindow>(args);
        }

        public IWindow PresentPhasePlanEditorWindow(PhasePlanEditorArgs args)
        {
            throw NotInThisCode("PhasePlanEditorWindow");
        }

        public IWindow PresentTldPatternSelectionWindow()
        {
            return Present<Views.TldPatternSelectionWindow>();
        }

        public IWindow PresentPhasePlanEditorPreemptionWindow(PhasePlanEditorPhaseArgs args)
        {
            throw NotInThisCode("PhasePlanEditorPreemptionWindow");
        }

        public IWindow PresentPhasePlanEditorAdvanceWarningWindow(PhasePlanEditorPhasePlanArgs args)
        {
            throw NotInThisCode("PhasePlanEditorAdvanceWarningWindow");
        }

        public IWindow PresentSmtpConfigurationWindow(SmtpConfigurationArgs args)
        {
            return Present<Views.SmtpConfigurationWindow>(args);
        }

        public IWindow PresentReportEditorWindow()
        {
            return Present<Views.ReportEditorWindow>();
        }

        public IWindow PresentProgramSchedulerManagerWindow(ProgramSchedulerManagerArgs args)
        {
            return Present<Views.ProgramSchedulerManagerWindow>(args);
        }

        public IWindow PresentSpeedTrailerEditorWindow(SpeedTrailerEditorArgs args)
        {
            // SpeedTrailerEditorWindow and SpeedTrailerWindow are built by separate requests, each
            // with its own args type and view model.
            return Present<Views.SpeedTrailerEditorWindow>(args);
        }

        public IWindow PresentConfigureRoadEventReportScheduleWindow()
        {
            return Present<Views.ConfigureRoadEventReportScheduleWindow>();
        }

        public IWindow PresentWatchCorridorWindow(WatchCorridorArgs args)
        {
            return Present<Views.WatchCorridorWindow>(args);
        }

        public IWindow PresentScheduleReportWindow()
        {
            return Present<Views.ScheduleReportWindow>();
        }

        /// <summary>
        /// DeviceListArgs is shared with the push settings, intersection, AFAD and DAD requests;
        /// this one only throws.
        /// </summary>
        public IWindow PresentBankManagerWindow(DeviceListArgs args)
        {
            throw NotInThisCode("BankManagerWindow");
        }

        public IWindow PresentImageViewerWindow(ImageViewerArgs args)
        {
            throw NotInThisCode("ImageViewerWindow");
        }

        public IWindow PresentArchiveCloneWindow()
        {
            throw NotInThisCode("ArchiveCloneWindow");
        }

        public IWindow PresentServiceHealthStatusWindow(ServiceHealthStatusArgs args)
        {
            // App opens this window when the client reports a fault, casts its data context to
            // ServiceHealthStatusViewModel and sets LastFault before ShowModeless. The window's
            // data context must therefore be a ServiceHealthStatusViewModel, or the cast in App
            // throws.
            return Present<Views.ServiceHealthStatusWindow>(args);
        }

        public IWindow PresentConfigureSwzWindow(ConfigureSwzArgs args)
        {
            return Present<Views.ConfigureSwzWindow>(args);
        }

        public IWindow PresentConfigureSwzAdminWindow(ConfigureSwzArgs args)
        {
            // The admin window gets the same ConfigureSwzArgs type; which view model each window
            // gets depends only on its own constructor.
            return Present<Views.ConfigureSwzAdminWindow>(args);
        }

        public IWindow PresentChooseGPSPositionWindow(ChooseGPSPositionArgs args)
        {
            // The contract method spells GPS in capitals while the window type is
            // ChooseGpsPositionWindow; the mapping is written by hand here, not derived from the
            // name.
            return Present<Views.ChooseGpsPositionWindow>(args);
        }

        public IWindow PresentMfiSwzModeOverrideWindow(MfiSwzModeOverrideArgs args)
        {
            throw NotInThisCode("MfiSwzModeOverrideWindow");
        }

        public IWindow PresentUpdatePusherFirmwareWindow(UpdatePusherFirmwareArgs args)
        {
            return Present<Views.UpdatePusherFirmwareWindow>(args);
        }

        public IWindow PresentUpdatePushersFirmwareWindow()
        {
            // The plural request takes no args and builds UpdatePushersFirmwareWindow with null
            // args, unlike the single-pusher request above.
            return Present<Views.UpdatePushersFirmwareWindow>();
        }

        public IWindow PresentPushDebugModeWindow(PushDebugModeArgs args)
        {
            throw NotInThisCode("PushDebugModeWindow");
        }

        public IWindow PresentDebugTaskDetailsWindow()
        {
            return Present<Views.DebugTaskDetailsWindow>();
        }

        public IWindow PresentEditContactInformationWindow(EditContactInformationArgs args)
        {
            throw NotInThisCode("EditContactInformationWindow");
        }

        public IWindow PresentEditWorkzoneProjectWindow(EditWorkzoneProjectArgs args)
        {
            throw NotInThisCode("EditWorkzoneProjectWindow");
        }

        public IWindow EditWzdxInfosWindow(EditWzdxInfosArgs args)
        {
            // This contract member has no Present prefix but works like the others: it builds
            // EditWzdxInfosWindow and returns it unshown.
            return Present<Views.EditWzdxInfosWindow>(args);
        }

        public IWindow PresentWorkzoneHistoryWindow()
        {
            throw NotInThisCode("WorkzoneHistoryWindow");
        }

        public IWindow PresentSwzDesignWindow(SwzDesignArgs args)
        {
            return Present<Views.SwzDesignWindow>(args);
        }

        public IWindow PresentSwzDesignProgramsWindow(SwzDesignProgramsArgs args)
        {
            return Present<Views.SwzDesignProgramsWindow>(args);
        }

        public IWindow PresentSpeedTrailerWindow(SpeedTrailerArgs args)
        {
            return Present<Views.SpeedTrailerWindow>(args);
        }

        public IWindow PresentAfadDetailsWindow(DeviceListArgs args)
        {
            throw NotInThisCode("AfadDetailsWindow");
        }

        public IWindow PresentSasTypeSelectorWindow(SasTypeSelectorArgs args)
        {
            throw NotInThisCode("SasTypeSelectorWindow");
        }

        public IWindow PresentAdvancedSearchWindow(AdvancedSearchArgs args)
        {
            throw NotInThisCode("AdvancedSearchWindow");
        }

        public IWindow PresentUpdateWindow()
        {
            return Present<Views.UpdateWindow>();
        }

        public IWindow PresentViewIntersectionWindow(DeviceListArgs args)
        {
            // ViewIntersectionWindow gets the DeviceListArgs unchanged, like DeviceSettingsWindow
            // and ConfigureDadWindow.
            return Present<Views.ViewIntersectionWindow>(args);
        }

        public IWindow PresentWebBrowserWindow()
        {
            throw NotInThisCode("WebBrowserWindow");
        }

        public IWindow PresentFeedManagerWindow(FeedManagerArgs args)
        {
            throw NotInThisCode("FeedManagerWindow");
        }

        public IWindow PresentConfigureDadWindow(DeviceListArgs args)
        {
            // Like every window made through Present, closing this one releases its view model
            // through DestroyWindow.
            return Present<Views.ConfigureDadWindow>(args);
        }
    }
}

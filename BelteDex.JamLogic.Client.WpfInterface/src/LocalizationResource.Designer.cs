// Strongly typed access to LocalizationResource.resx (one property per string).
using System.Globalization;
using System.Resources;

namespace BelteDex.JamLogic.Client.WpfInterface
{
    public static class LocalizationResource
    {
        private static ResourceManager _resourceManager;

        public static ResourceManager ResourceManager => _resourceManager ??=
            new ResourceManager("BelteDex.JamLogic.Client.WpfInterface.LocalizationResource", typeof(LocalizationResource).Assembly);

        /// <summary>
        /// Culture of the lookups; null means the current UI culture.
        /// </summary>
        public static CultureInfo Culture { get; set; }

        public static string Activation => ResourceManager.GetString(nameof(Activation), Culture);
        public static string AddProgram => ResourceManager.GetString(nameof(AddProgram), Culture);
        public static string Afad => ResourceManager.GetString(nameof(Afad), Culture);
        public static string AllPixelsWorking => ResourceManager.GetString(nameof(AllPixelsWorking), Culture);
        public static string Ambient => ResourceManager.GetString(nameof(Ambient), Culture);
        public static string AreYouSureDelete => ResourceManager.GetString(nameof(AreYouSureDelete), Culture);
        public static string AvailableOrganization => ResourceManager.GetString(nameof(AvailableOrganization), Culture);
        public static string Batteries => ResourceManager.GetString(nameof(Batteries), Culture);
        public static string Camera => ResourceManager.GetString(nameof(Camera), Culture);
        public static string Canceled => ResourceManager.GetString(nameof(Canceled), Culture);
        public static string ChangePassword => ResourceManager.GetString(nameof(ChangePassword), Culture);
        public static string CommunicationLoss => ResourceManager.GetString(nameof(CommunicationLoss), Culture);
        public static string Completed => ResourceManager.GetString(nameof(Completed), Culture);
        public static string ConfigurationFileAlreadyExist => ResourceManager.GetString(nameof(ConfigurationFileAlreadyExist), Culture);
        public static string ConfigurationNotValid => ResourceManager.GetString(nameof(ConfigurationNotValid), Culture);
        public static string ConnectionError => ResourceManager.GetString(nameof(ConnectionError), Culture);
        public static string Controller => ResourceManager.GetString(nameof(Controller), Culture);
        public static string Created => ResourceManager.GetString(nameof(Created), Culture);
        public static string Dad => ResourceManager.GetString(nameof(Dad), Culture);
        public static string Default => ResourceManager.GetString(nameof(Default), Culture);
        public static string DefaultOrganization => ResourceManager.GetString(nameof(DefaultOrganization), Culture);
        public static string DeleteAllOccurrence => ResourceManager.GetString(nameof(DeleteAllOccurrence), Culture);
        public static string DetectedXDefectivePixels => ResourceManager.GetString(nameof(DetectedXDefectivePixels), Culture);
        public static string Devices => ResourceManager.GetString(nameof(Devices), Culture);
        public static string Dimensions => ResourceManager.GetString(nameof(Dimensions), Culture);
        public static string Done => ResourceManager.GetString(nameof(Done), Culture);
        public static string DuplicatesNotice => ResourceManager.GetString(nameof(DuplicatesNotice), Culture);
        public static string EastShort => ResourceManager.GetString(nameof(EastShort), Culture);
        public static string Error => ResourceManager.GetString(nameof(Error), Culture);
        public static string ExportToUsbMemoryStick => ResourceManager.GetString(nameof(ExportToUsbMemoryStick), Culture);
        public static string Fail => ResourceManager.GetString(nameof(Fail), Culture);
        public static string Faulted => ResourceManager.GetString(nameof(Faulted), Culture);
        public static string Folderss => ResourceManager.GetString(nameof(Folderss), Culture);
        public static string FreeFlow => ResourceManager.GetString(nameof(FreeFlow), Culture);
        public static string Har => ResourceManager.GetString(nameof(Har), Culture);
        public static string InputDevice => ResourceManager.GetString(nameof(InputDevice), Culture);
        public static string IsEmailValid_ErrorMessage => ResourceManager.GetString(nameof(IsEmailValid_ErrorMessage), Culture);
        public static string LicenseType_Alert_CommunicationLoss => ResourceManager.GetString(nameof(LicenseType_Alert_CommunicationLoss), Culture);
        public static string LicenseType_Alert_DefectivePixel => ResourceManager.GetString(nameof(LicenseType_Alert_DefectivePixel), Culture);
        public static string LicenseType_Alert_GeoFence => ResourceManager.GetString(nameof(LicenseType_Alert_GeoFence), Culture);
        public static string LicenseType_Alert_LowSpeed => ResourceManager.GetString(nameof(LicenseType_Alert_LowSpeed), Culture);
        public static string LicenseType_Automate_ActMsg => ResourceManager.GetString(nameof(LicenseType_Automate_ActMsg), Culture);
        public static string LicenseType_Push_Advanced => ResourceManager.GetString(nameof(LicenseType_Push_Advanced), Culture);
        public static string LightTower => ResourceManager.GetString(nameof(LightTower), Culture);
        public static string Line => ResourceManager.GetString(nameof(Line), Culture);
        public static string LocalTime => ResourceManager.GetString(nameof(LocalTime), Culture);
        public static string LogPort => ResourceManager.GetString(nameof(LogPort), Culture);
        public static string MessageName => ResourceManager.GetString(nameof(MessageName), Culture);
        public static string Mfi => ResourceManager.GetString(nameof(Mfi), Culture);
        public static string Mode => ResourceManager.GetString(nameof(Mode), Culture);
        public static string Modem => ResourceManager.GetString(nameof(Modem), Culture);
        public static string Name => ResourceManager.GetString(nameof(Name), Culture);
        public static string No => ResourceManager.GetString(nameof(No), Culture);
        public static string NoClock => ResourceManager.GetString(nameof(NoClock), Culture);
        public static string NoSpeed => ResourceManager.GetString(nameof(NoSpeed), Culture);
        public static string NorthShort => ResourceManager.GetString(nameof(NorthShort), Culture);
        public static string NotAvailable => ResourceManager.GetString(nameof(NotAvailable), Culture);
        public static string NotSupported => ResourceManager.GetString(nameof(NotSupported), Culture);
        public static string Nothing => ResourceManager.GetString(nameof(Nothing), Culture);
        public static string OK => ResourceManager.GetString(nameof(OK), Culture);
        public static string OldPasswordIncorrect => ResourceManager.GetString(nameof(OldPasswordIncorrect), Culture);
        public static string Output => ResourceManager.GetString(nameof(Output), Culture);
        public static string PasswordEmpty => ResourceManager.GetString(nameof(PasswordEmpty), Culture);
        public static string PasswordsDoNotMatch => ResourceManager.GetString(nameof(PasswordsDoNotMatch), Culture);
        public static string PeriodicityDay => ResourceManager.GetString(nameof(PeriodicityDay), Culture);
        public static string PeriodicityProgram => ResourceManager.GetString(nameof(PeriodicityProgram), Culture);
        public static string PhotoRadar => ResourceManager.GetString(nameof(PhotoRadar), Culture);
        public static string Photocell => ResourceManager.GetString(nameof(Photocell), Culture);
        public static string PleaseWait => ResourceManager.GetString(nameof(PleaseWait), Culture);
        public static string Reboot => ResourceManager.GetString(nameof(Reboot), Culture);
        public static string RemoveProgram => ResourceManager.GetString(nameof(RemoveProgram), Culture);
        public static string Running => ResourceManager.GetString(nameof(Running), Culture);
        public static string SelectEnterprises => ResourceManager.GetString(nameof(SelectEnterprises), Culture);
        public static string SelectGroups => ResourceManager.GetString(nameof(SelectGroups), Culture);
        public static string SelectTrusts => ResourceManager.GetString(nameof(SelectTrusts), Culture);
        public static string SelectedOrganization => ResourceManager.GetString(nameof(SelectedOrganization), Culture);
        public static string Sign => ResourceManager.GetString(nameof(Sign), Culture);
        public static string Slow => ResourceManager.GetString(nameof(Slow), Culture);
        public static string SolarRegulator => ResourceManager.GetString(nameof(SolarRegulator), Culture);
        public static string Source => ResourceManager.GetString(nameof(Source), Culture);
        public static string SouthShort => ResourceManager.GetString(nameof(SouthShort), Culture);
        public static string Stopped => ResourceManager.GetString(nameof(Stopped), Culture);
        public static string Success => ResourceManager.GetString(nameof(Success), Culture);
        public static string Sychronize => ResourceManager.GetString(nameof(Sychronize), Culture);
        public static string Temperature => ResourceManager.GetString(nameof(Temperature), Culture);
        public static string TimeRemaining => ResourceManager.GetString(nameof(TimeRemaining), Culture);
        public static string Timeout => ResourceManager.GetString(nameof(Timeout), Culture);
        public static string Type => ResourceManager.GetString(nameof(Type), Culture);
        public static string Unknown => ResourceManager.GetString(nameof(Unknown), Culture);
        public static string UnsavedChanges => ResourceManager.GetString(nameof(UnsavedChanges), Culture);
        public static string UpTime => ResourceManager.GetString(nameof(UpTime), Culture);
        public static string UpdateBearingTolerence => ResourceManager.GetString(nameof(UpdateBearingTolerence), Culture);
        public static string UpdateCongestionLevelConditions => ResourceManager.GetString(nameof(UpdateCongestionLevelConditions), Culture);
        public static string UpdateGpsTolerence => ResourceManager.GetString(nameof(UpdateGpsTolerence), Culture);
        public static string UpdateHbFrequency => ResourceManager.GetString(nameof(UpdateHbFrequency), Culture);
        public static string UpdateMobileWzGpsSampling => ResourceManager.GetString(nameof(UpdateMobileWzGpsSampling), Culture);
        public static string UpdateMobileWzMode => ResourceManager.GetString(nameof(UpdateMobileWzMode), Culture);
        public static string UpdatePushDebugMode => ResourceManager.GetString(nameof(UpdatePushDebugMode), Culture);
        public static string UpdatePushPeriod => ResourceManager.GetString(nameof(UpdatePushPeriod), Culture);
        public static string UpdatePusherFirmwarePending => ResourceManager.GetString(nameof(UpdatePusherFirmwarePending), Culture);
        public static string UpdateWakeUpTimeExt => ResourceManager.GetString(nameof(UpdateWakeUpTimeExt), Culture);
        public static string UsbDataLoggerWindowTitle => ResourceManager.GetString(nameof(UsbDataLoggerWindowTitle), Culture);
        public static string UtcTime => ResourceManager.GetString(nameof(UtcTime), Culture);
        public static string VMS => ResourceManager.GetString(nameof(VMS), Culture);
        public static string WaitingToRun => ResourceManager.GetString(nameof(WaitingToRun), Culture);
        public static string Warning => ResourceManager.GetString(nameof(Warning), Culture);
        public static string WeatherStation => ResourceManager.GetString(nameof(WeatherStation), Culture);
        public static string WestShort => ResourceManager.GetString(nameof(WestShort), Culture);
        public static string WorkzoneMarker => ResourceManager.GetString(nameof(WorkzoneMarker), Culture);
        public static string Yes => ResourceManager.GetString(nameof(Yes), Culture);
        public static string resx => ResourceManager.GetString(nameof(resx), Culture);
    }
}

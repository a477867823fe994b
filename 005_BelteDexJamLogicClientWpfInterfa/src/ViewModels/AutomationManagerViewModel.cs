using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive;
using BelteDex.JamLogic.Client.WpfInterface.Infrastructure;
using BelteDex.JamLogic.Model;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Security.Rights;
using ReactiveUI;

namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels
{
    /// <summary>
    /// The automation manager: the alert rules (AlertViewModelBase), the automatic tasks
    /// (AutomateViewModel) and the advanced push of the selected organisation. The rows report to
    /// it every device they take or give back under a kind, and it counts the licences in use per
    /// licence type. The mailing lists are read from the server when the window opens.
    /// </summary>
    public class AutomationManagerViewModel : ReactiveObject, IViewModel
    {
        private List<MailingList> _mailingListList = new List<MailingList>();

        public AutomationManagerViewModel()
        {
            IsJlAdmin = JlContext.Client.ClientPermissions.HavePermissions(AdminRights.CATALOG_ADMIN);
            LoadMailingLists = ReactiveCommand.CreateFromTask(async () =>
            {
                MailingListList = (await JlContext.Client.GetMailingLists()).ToList();
            });
            LoadMailingLists.Execute().Subscribe(_ => { }, JlContext.MessageBox.ShowException);
        }

        public IWindow Window { get; set; }

        public bool IsJlAdmin { get; }

        public ObservableCollection<AlertViewModelBase> AlertsByType { get; } = new ObservableCollection<AlertViewModelBase>();

        public ObservableCollection<AutomateViewModel> AutomatesByType { get; } = new ObservableCollection<AutomateViewModel>();

        public List<MailingList> MailingListList
        {
            get => _mailingListList;
            set => this.RaiseAndSetIfChanged(ref _mailingListList, value);
        }

        /// <summary>
        /// Licences in use, by licence type: one per device and rule.
        /// </summary>
        public Dictionary<LicenseType, int> LicensesInUse { get; } = new Dictionary<LicenseType, int>();

        public ReactiveCommand<Unit, Unit> LoadMailingLists { get; }

        /// <summary>
        /// Takes (or, with release, gives back) one licence per device for the kind named: the
        /// advanced push when advancedPush is set, else the automatic task type, else the alarm
        /// type. Kinds that need no licence count under LicenseFree.
        /// </summary>
        public void AffectLicense(TaskType? automateType, AlarmType? alarmType, bool advancedPush, List<int> deviceIds, bool release = false)
        {
            if (deviceIds == null || deviceIds.Count == 0)
            {
                return;
            }

            var license = advancedPush ? LicenseType.AdvancedPushFeatures
                : automateType.HasValue ? LicenseOf(automateType.Value)
                : alarmType.HasValue ? LicenseOf(alarmType.Value)
                : LicenseType.LicenseFree;
            LicensesInUse.TryGetValue(license, out var used);
            LicensesInUse[license] = Math.Max(0, used + (release ? -deviceIds.Count : deviceIds.Count));
            this.RaisePropertyChanged(nameof(LicensesInUse));
        }

        private static LicenseType LicenseOf(TaskType type)
        {
            switch (type)
            {
                case TaskType.GetStatus: return LicenseType.AutomateGetStatus;
                case TaskType.ActivateMessage: return LicenseType.AutomateActivateMsg;
                default: return LicenseType.LicenseFree;
            }
        }

        private static LicenseType LicenseOf(AlarmType type)
        {
            switch (type)
            {
                case AlarmType.CommunicationLoss: return LicenseType.AlertCommunicationLoss;
                case AlarmType.LowBattery: return LicenseType.AlertLowBattery;
                case AlarmType.GeoFence: return LicenseType.AlertGeoFence;
                case AlarmType.SlowTraffic: return LicenseType.AlertLowSpeed;
                case AlarmType.DefectivePixel: return LicenseType.AlertDefectivePixel;
                default: return LicenseType.LicenseFree;
            }
        }
    }
}

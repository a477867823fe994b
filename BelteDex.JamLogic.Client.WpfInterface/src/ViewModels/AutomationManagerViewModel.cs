using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive;
using System.Threading.Tasks;
using DynamicData.Kernel;
using BelteDex.JamLogic.Client.WpfInterface.Infrastructure;
using BelteDex.JamLogic.Model;
using BelteDex.JamLogic.Model.Comparer;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Containers;
using BelteDex.JamLogic.Model.Security.Rights;
using BelteDex.Utilities;
using ReactiveUI;

namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels
{
    /// <summary>
    /// The automation manager: the alert rules (AlertViewModelBase) and the automatic tasks
    /// (AutomateViewModel) of the selected organisation. The rows report to it every device they
    /// take or give back under a kind, and it counts the licences in use per licence type. The
    /// mailing lists, the organisation's alarm settings and the devices are read from the server
    /// when the window opens; Save writes the alarm settings back and saves each device whose
    /// automatic tasks a row holds or gave back.
    /// </summary>
    public class AutomationManagerViewModel : ReactiveObject, IViewModel
    {
        private List<MailingList> _mailingListList = new List<MailingList>();

        public AutomationManagerViewModel()
        {
            IsJlAdmin = JlContext.Client.ClientPermissions.HavePermissions(AdminRights.CATALOG_ADMIN);
            Load = ReactiveCommand.CreateFromTask(LoadAsync);
            Save = ReactiveCommand.CreateFromTask(async () =>
            {
                await SaveAsync();
                Window.Result = true;
            });
            Cancel = ReactiveCommand.Create(() => Window.CloseWindow());
            Load.Execute().Subscribe(_ => { }, JlContext.MessageBox.ShowException);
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

        public ReactiveCommand<Unit, Unit> Load { get; }
        public ReactiveCommand<Unit, Unit> Save { get; }
        public ReactiveCommand<Unit, Unit> Cancel { get; }

        /// <summary>
        /// One alert rule per group of equal alarm settings (AlarmSettingEqualityComparer: alarm
        /// type, delay, mailing list and the kind's thresholds) with the devices and folders they
        /// are set on; one automatic task per group of equal tasks (AutomateEqualityComparer) with
        /// the devices that run it. The devices are read again so their tasks are the server's.
        /// </summary>
        private async Task LoadAsync()
        {
            MailingListList = (await JlContext.Client.GetMailingLists()).ToList();
            var alarms = await JlContext.Client.GetOrganizationAlarms();
            await JlContext.Client.GetContainers(JlContext.Client.Containers.Items.OfType<Device>().Select(t => t.Id).ToList());

            AlertsByType.Clear();
            foreach (var rule in alarms.GroupBy(t => t, new AlarmSettingEqualityComparer()))
            {
                AlertsByType.Add(new AlertViewModelBase(rule.Key, rule.Select(t => t.DeviceId).ToList(), this));
            }

            AutomatesByType.Clear();
            var automates = JlContext.Client.Containers.Items.OfType<Device>()
                .SelectMany(d => (d.Automates ?? new List<Automate>()).Select(a => (Automate: a, DeviceId: d.Id)));
            foreach (var task in automates.GroupBy(t => t.Automate, t => t.DeviceId, new AutomateEqualityComparer()))
            {
                AutomatesByType.Add(new AutomateViewModel(task.Key.Clone(), task.ToList(), this));
            }
        }

        /// <summary>
        /// The organisation's alarm settings become one per rule and device (or folder) it holds;
        /// each device a task row holds or gave back is saved with the tasks of the rows that hold
        /// it, each with the message the row chose.
        /// </summary>
        private async Task SaveAsync()
        {
            await JlContext.Client.SaveOrganizationAlarms(AlertsByType.SelectMany(rule => rule.DeviceIds.Select(entry =>
            {
                var alarm = rule.TypedViewModel.Alarm.Clone();
                alarm.Id = 0;
                alarm.DeviceId = entry.First;
                return alarm;
            })).ToList());

            var deviceIds = AutomatesByType.SelectMany(t => t.DeviceIds.Select(d => d.First).Concat(t.RemovedDeviceIds)).Distinct();
            foreach (var device in deviceIds.Select(id => JlContext.Client.Containers.Lookup(id).ValueOrDefault()).OfType<Device>().ToList())
            {
                var copy = (Device)((ContainerBase)device).Clone();
                copy.Automates = AutomatesByType.Where(t => t.DeviceIds.Any(d => d.First == device.Id)).Select(t =>
                {
                    var automate = t.Automate.Clone();
                    automate.MessageId = t.SelectedMessage;
                    return automate;
                }).ToList();
                await JlContext.Client.SaveContainer(copy, SaveContainerOptions.SaveContainer);
            }
        }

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

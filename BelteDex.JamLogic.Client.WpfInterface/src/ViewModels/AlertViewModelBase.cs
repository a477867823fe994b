/*
 * Backs the editor for one alert rule: it holds the rule's kind, a typed settings view model and
 * the devices and folders the rule targets, and keeps these consistent as the user edits them. The
 * constructor wraps the given setting in the view model for its kind. It then wires two picker
 * commands that edit the target list, and subscriptions that relabel the counts, move licence
 * usage from the old kind to the new one and rebuild default settings when the kind changes.
 * RefreshAvailableAlarms works out which kinds every current target supports, and blocks the
 * kind-change handlers with a shared flag while it briefly resets Type. The owning
 * AutomationManagerViewModel supplies licence bookkeeping, the admin check, mailing lists and the
 * other alerts in the window.
 */
using AvalonDock.Layout;
using ReactiveUI;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using BelteDex.JamLogic.Client.WpfInterface.ViewModels.Arguments;
using BelteDex.JamLogic.Model;
using BelteDex.JamLogic.Model.AlarmSettings;
using BelteDex.JamLogic.Model.Comparer;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Containers;
using BelteDex.JamLogic.Model.Utilities;
using BelteDex.Utilities;
using System.Linq.Expressions;
using System;


namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels
{
    /// <summary>
    /// Every public property raises ReactiveUI change notifications, and the constructor's own
    /// subscriptions react to Type, DeviceIds and the typed alarm's MailingListId and
    /// DelayInMinutes.
    /// </summary>
    public class AlertViewModelBase : ReactiveObject
    {
        /// <summary>
        /// Settings view model for the current kind; replaced whenever Type changes, unless the
        /// change comes from RefreshAvailableAlarms.
        /// </summary>
        private AlertViewModel _typedViewModel;
        private AlarmType _type;
        /// <summary>
        /// Each entry holds a container id (First), whether that container is a folder (Second),
        /// and a flag (Third) that is true for entries added through the pickers and is set on
        /// every entry by DirtyAll.
        /// </summary>
        private ObservableCollection<Triplet<int, bool, bool>> _deviceIds;
        /// <summary>
        /// Ids removed through either picker accumulate here; nothing in this class clears the
        /// list.
        /// </summary>
        private List<int> _removedDeviceIds = new List<int>();
        private string _numberOfDevices;
        private string _numberOfFolders;
        private ObservableCollection<AlarmType> _availableAlarms = [];
        private bool _single;
        /// <summary>
        /// True only inside RefreshAvailableAlarms, so its temporary Type changes don't touch
        /// licences or rebuild TypedViewModel.
        /// </summary>
        private bool _preventWhenAnyTrigger;

        public AlertViewModelBase(AlarmSetting alarm, List<int> deviceIds, AutomationManagerViewModel windowVm)
        {
            // Second is true when the looked-up container is a Folder; Third starts false for
            // targets passed in, unlike targets added later.
            DeviceIds = new ObservableCollection<Triplet<int, bool, bool>>(deviceIds.Select(t => new Triplet<int, bool, bool>(t, JlContext.Client.Containers.Lookup(t).Value.Type == ContainerType.Folder, false)));

            WindowVm = windowVm;
            // Type is assigned before the Type subscriptions below exist, so loading an existing
            // alarm neither rebuilds its settings nor changes licence usage. If alarm.Type matches
            // none of the branches, TypedViewModel stays null.
            Type = alarm.Type;
            if (alarm.Type == AlarmType.CommunicationLoss)
            {
                TypedViewModel = new CommLossAlertViewModel((CommunicationLossAlarmSetting)alarm, this);
            }
            else if (alarm.Type == AlarmType.GeoFence)
            {
                TypedViewModel = new GeoFenceAlertViewModel((GeoFenceAlarmSetting)alarm, this);
            }
            else if (alarm.Type == AlarmType.LowBattery)
            {
                TypedViewModel = new LowBattAlertViewModel((LowBatteryAlarmSetting)alarm, this);
            }
            else if (alarm.Type == AlarmType.SlowTraffic)
            {
                TypedViewModel = new SlowTrafficAlertViewModel((SlowTrafficAlarmSetting)alarm, this);
            }
            else if (alarm.Type == AlarmType.DefectivePixel)
            {
                TypedViewModel = new DefectivePixelAlertViewModel((DefectivePixelAlarmSettings)alarm, this);
            }
            else if (alarm.Type == AlarmType.Temperature)
            {
                TypedViewModel = new TemperatureAlertViewModel((TemperatureAlarmSetting)alarm, this);
            }
            else if (alarm.Type == AlarmType.NoSpeed)
            {
                TypedViewModel = new NoSpeedAlertViewModel((NoSpeedAlarmSetting)alarm, this);
            }
            else if (alarm.Type == AlarmType.DashcamVideo)
            {
                TypedViewModel = new DashcamAlertViewModel((DashcamAlarmSetting)alarm, this);
            }
            else if (alarm.Type == AlarmType.BatteryTrend)
            {
                TypedViewModel = new BatteryTrendAlertViewModel((BatteryTrendAlarmSetting)alarm, this);
            }
            else if (alarm.Type == AlarmType.BearingChanged)
            {
                TypedViewModel = new BearingChangedViewModel((BearingChangedAlarmSetting)alarm, this);
            }
            else if (alarm.Type == AlarmType.SideOfTheRoadChanged)
            {
                TypedViewModel = new SideOfTheRoadChangedViewModel((SideOfTheRoadChangedAlarmSetting)alarm, this);
            }
            else if (alarm.Type == AlarmType.DisplayChanged)
            {
                TypedViewModel = new DisplayChangedViewModel((DisplayChangedAlarmSetting)alarm, this);
            }
            else if (alarm.Type == AlarmType.PhasePlanChanged)
            {
                TypedViewModel = new PhasePlanChangedViewModel((PhasePlanChangedAlarmSetting)alarm, this);
            }
            else if (alarm.Type == AlarmType.TrafficDirectionChanged)
            {
                TypedViewModel = new TrafficDirectionChangedViewModel((TrafficDirectionChangedAlarmSetting)alarm, this);
            }
            else if (alarm.Type == AlarmType.DeploymentStatusChanged)
            {
                TypedViewModel = new DeploymentStatusChangedViewModel((DeploymentStatusChangedAlarmSetting)alarm, this);
            }
            else if (alarm.Type == AlarmType.DeviceOff)
            {
                TypedViewModel = new DeviceOffAlertViewModel((DeviceOffAlarmSetting)alarm, this);
            }
            else if (alarm.Type == AlarmType.RouteLength)
            {
                TypedViewModel = new RouteLengthAlertViewModel((RouteLengthChangedAlarmSetting)alarm, this);
            }
            else if (alarm.Type == AlarmType.IncompleteRoute)
            {
                TypedViewModel = new IncompleteRouteAlertViewModel((IncompleteRouteAlarmSetting)alarm, this);
            }
            else if (alarm.Type == AlarmType.LampDefect)
            {
                TypedViewModel = new LampDefectAlertViewModel((LampDefectAlarmSetting)alarm, this);
            }
            else if (alarm.Type == AlarmType.WorkerPresence)
            {
                TypedViewModel = new WorkerPresenceAlertViewModel((WorkerPresenceAlarmSetting)alarm, this);
                // WorkerPresence is the only kind that sets Single here; the Type handler later
                // reads it to know that the outgoing kind was WorkerPresence.
                Single = true;
            }


            // Edits the device part of DeviceIds only; folder entries (Second true) are left
            // alone.
            PickDevices = ReactiveUI.ReactiveCommand.Create(() =>
            {
                // Devices pre-selects the current non-folder targets. Criterion lets a device be
                // picked only if it is a CommDevice of the selected enterprise with a
                // communication setting, the alarm kind is valid for it, and no other alert in the
                // window with an equal alarm setting already targets it.
                DevicePickerArgs args = new()
                {
                    Devices = JlContext.Client.Containers.Items.Where(c => DeviceIds.Where(t => !t.Second).Select(d => d.First).Contains(c.Id)).ToList(),
                    VisibleTypes = ContainerType.AllDevices | ContainerType.PlazaId,
                    Criterion = c => c is CommDevice && c.EnterpriseId == JlContext.Client.SelectedEnterprise.Id && (c as CommDevice).CommunicationSetting != null && DeviceUtility.IsAlarmValid(c as CommDevice, Type)
                    && !windowVm.AlertsByType.Any(a => a != this && new AlarmSettingEqualityComparer().Equals(a.TypedViewModel.Alarm, TypedViewModel.Alarm) && a.DeviceIds.Select(d => d.First).Contains(c.Id))
                };

                bool? result = JlContext.Presenters.PresentDevicePickerWindow(args).ShowModal();
                // A null or false result from the modal picker counts as cancel and leaves
                // everything unchanged.
                if (result != null && result.Value)
                {
                    // Both lists are differences between the picker result and the current device
                    // entries. For example, with devices {1,2} and a pick of {2,3}, selectedIds is
                    // {3} and deletedIds is {1}.
                    List<int> selectedIds = args.SelectedDevices.Select(c => c.Model.Id).Except(DeviceIds.Where(t => !t.Second).Select(d => d.First)).ToList();
                    List<int> deletedIds = DeviceIds.Where(t => !t.Second).Select(d => d.First).Except(args.SelectedDevices.Select(c => c.Model.Id)).ToList();

                    // New devices start with Third true, unlike targets loaded by the constructor.
                    foreach (var device in selectedIds.Select(c => new Triplet<int, bool, bool>(c, false, true)))
                    {
                        DeviceIds.Add(device);
                    }

                    // ToList copies the matches first, because removing items from an
                    // ObservableCollection while enumerating it throws.
                    foreach (var item in DeviceIds.Where(d => deletedIds.Contains(d.First)).ToList())
                    {

                        DeviceIds.Remove(item);
                    }

                    RemovedDeviceIds.AddRange(deletedIds);

                    // AffectLicense is called once for the removed ids with true and once for the
                    // added ids with false; only device picks do this, and the folder picker never
                    // does.
                    WindowVm.AffectLicense(null, Type, false, deletedIds, true);
                    WindowVm.AffectLicense(null, Type, false, selectedIds, false);

                    // The new device set can change which alarm kinds are offered.
                    RefreshAvailableAlarms();
                }
            });

            // Same flow as PickDevices, limited to folder entries (Second true) and to Folder
            // containers, without the device criterion and without licence calls.
            PickFolders = ReactiveUI.ReactiveCommand.Create(() =>
            {
                DevicePickerArgs args = new()
                {
                    Devices = JlContext.Client.Containers.Items.Where(c => DeviceIds.Where(t => t.Second).Select(d => d.First).Contains(c.Id)).ToList(),
                    VisibleTypes = ContainerType.Folder
                };

                bool? result = JlContext.Presenters.PresentDevicePickerWindow(args).ShowModal();
                if (result != null && result.Value)
                {
                    List<int> selectedIds = args.SelectedDevices.Select(c => c.Model.Id).Except(DeviceIds.Where(t => t.Second).Select(d => d.First)).ToList();
                    List<int> deletedIds = DeviceIds.Where(t => t.Second).Select(d => d.First).Except(args.SelectedDevices.Select(c => c.Model.Id)).ToList();

                    // New folders get Second and Third set to true.
                    foreach (var folder in selectedIds.Select(c => new Triplet<int, bool, bool>(c, true, true)))
                    {
                        DeviceIds.Add(folder);
                    }

                    foreach (var item in DeviceIds.Where(d => deletedIds.Contains(d.First)).ToList())
                    {
                        DeviceIds.Remove(item);
                    }

                    RemovedDeviceIds.AddRange(deletedIds);

                    RefreshAvailableAlarms();
                }
            });

            // WhenAnyValue on the DeviceIds.Count chain also fires when DeviceIds itself is
            // replaced, such as by the WorkerPresence branch below. With 3 device and 2 folder
            // entries, the labels become "3 " and "2 " followed by the localized words.
            this.SubscribeEx(this.WhenAnyValue(t => t.DeviceIds.Count), t =>
            {
                NumberOfDevices = DeviceIds.Where(d => !d.Second).Count() + " " + LocalizationResource.Devices;
                NumberOfFolders = DeviceIds.Where(d => d.Second).Count() + " " + LocalizationResource.Folderss;
            });

            // The final true makes this run before Type changes, so t is the outgoing kind;
            // licence usage is released for it with true across all entries, folders included.
            this.SubscribeEx(this.ObservableForProperty(t => t.Type, t => t, true), t =>
            {
                if (_preventWhenAnyTrigger)
                {
                    return;
                }

                WindowVm.AffectLicense(null, t, false, DeviceIds.Select(d => d.First).ToList(), true);
            });

            // Runs after Type has changed; t is the new kind, and the handler builds a fresh
            // default setting for it.
            this.SubscribeEx(this.ObservableForProperty(t => t.Type).Select(t => t.Value), t =>
            {
                if (_preventWhenAnyTrigger)
                {
                    return;
                }

                // Single is still set from the outgoing WorkerPresence kind here, so this branch
                // runs when switching away from it. The placeholder device list is emptied.
                if (Single)
                {
                    Single = false;
                    DeviceIds = new ObservableCollection<Triplet<int, bool, bool>>();
                }

                // Each branch seeds kind-specific default values for a new setting; kinds without
                // a branch keep the previous TypedViewModel.
                if (t == AlarmType.CommunicationLoss)
                {
                    TypedViewModel = new CommLossAlertViewModel(new CommunicationLossAlarmSetting(), this);
                }
                else if (t == AlarmType.GeoFence)
                {
                    TypedViewModel = new GeoFenceAlertViewModel(new GeoFenceAlarmSetting { Tolerance = 152.4 }, this);
                }
                else if (t == AlarmType.LowBattery)
                {
                    TypedViewModel = new LowBattAlertViewModel(new LowBatteryAlarmSetting { Threshold = 11.5 }, this);
                }
                else if (t == AlarmType.DefectivePixel)
                {
                    TypedViewModel = new DefectivePixelAlertViewModel(new DefectivePixelAlarmSettings(), this);
                }
                else if (t == AlarmType.LampDefect)
                {
                    TypedViewModel = new LampDefectAlertViewModel(new LampDefectAlarmSetting(), this);
                }
                else if (t == AlarmType.DashcamVideo)
                {
                    // DashcamVideo copies DeviceId, Id and MailingListId from the outgoing
                    // setting.
                    TypedViewModel = new DashcamAlertViewModel(new DashcamAlarmSetting
                    {
                        DelayInMinutes = 0,
                        DeviceId = TypedViewModel.Alarm.DeviceId,
                        Id = TypedViewModel.Alarm.Id,
                        MailingListId = TypedViewModel.Alarm.MailingListId

                    }, this);
                }
                else if (t == AlarmType.DisplayChanged)
                {
                    TypedViewModel = new DisplayChangedViewModel(new DisplayChangedAlarmSetting(), this);
                }
                else if (t == AlarmType.PhasePlanChanged)
                {
                    TypedViewModel = new PhasePlanChangedViewModel(new PhasePlanChangedAlarmSetting(), this);
                }
                else if (t == AlarmType.BearingChanged)
                {
                    TypedViewModel = new BearingChangedViewModel(new BearingChangedAlarmSetting { Threshold = 15 }, this);
                }
                else if (t == AlarmType.SideOfTheRoadChanged)
                {
                    TypedViewModel = new SideOfTheRoadChangedViewModel(new SideOfTheRoadChangedAlarmSetting(), this);
                }
                else if (t == AlarmType.SlowTraffic)
                {
                    TypedViewModel = new SlowTrafficAlertViewModel(new SlowTrafficAlarmSetting { DelayInMinutes = 5, SlowTrafficState = Model.Constants.TravelTimeState.LongTimeToNotifyUsers, IsDownstream = false, SlowTime = TimeSpan.Zero, InfiniteTime = TimeSpan.Zero }, this);
                }
                else if (t == AlarmType.Temperature)
                {
                    TypedViewModel = new TemperatureAlertViewModel(new TemperatureAlarmSetting { ThresholdLow = -30, ThresholdHigh = 70 }, this);
                }
                else if (t == AlarmType.NoSpeed)
                {
                    TypedViewModel = new NoSpeedAlertViewModel(new NoSpeedAlarmSetting(), this);
                }
                else if (t == AlarmType.BatteryTrend)
                {
                    TypedViewModel = new BatteryTrendAlertViewModel(new BatteryTrendAlarmSetting(), this);
                }
                else if (t == AlarmType.TrafficDirectionChanged)
                {
                    TypedViewModel = new TrafficDirectionChangedViewModel(new TrafficDirectionChangedAlarmSetting(), this);
                }
                else if (t == AlarmType.DeploymentStatusChanged)
                {
                    TypedViewModel = new DeploymentStatusChangedViewModel(new DeploymentStatusChangedAlarmSetting(), this);
                }
                else if (t == AlarmType.DeviceOff)
                {
                    TypedViewModel = new DeviceOffAlertViewModel(new DeviceOffAlarmSetting(), this);
                }
                else if (t == AlarmType.RouteLength)
                {
                    TypedViewModel = new RouteLengthAlertViewModel(new RouteLengthChangedAlarmSetting { Threshold = new DistanceUnit { Metres = 100 } }, this);
                }
                else if (t == AlarmType.IncompleteRoute)
                {
                    TypedViewModel = new IncompleteRouteAlertViewModel(new IncompleteRouteAlarmSetting(), this);
                }
                else if (t == AlarmType.WorkerPresence)
                {
                    TypedViewModel = new WorkerPresenceAlertViewModel(new WorkerPresenceAlarmSetting(), this);
                    // WorkerPresence targets a single entry with id 0 and Third true instead of
                    // picked devices; replacing DeviceIds also refreshes the count labels.
                    DeviceIds = [new Triplet<int, bool, bool>(0, false, true)];
                    Single = true;
                }


                // Id and DeviceId are zeroed for every kind, so a kind change always yields a
                // setting with no stored identity. First() throws when MailingListList is empty,
                // so the window must provide at least one mailing list.
                TypedViewModel.Alarm.Id = 0;
                TypedViewModel.Alarm.DeviceId = 0;
                TypedViewModel.Alarm.MailingListId = WindowVm.MailingListList.First().Id;

                // Every target is flagged, because the setting it would be saved with has changed.
                DirtyAll();
                // Pairs with the before-change handler: the same ids are now counted for the new
                // kind with false, using DeviceIds after any WorkerPresence replacement.
                WindowVm.AffectLicense(null, t, false, DeviceIds.Select(d => d.First).ToList(), false);
            });

            //when the mailing list or delay changes we want then information from DB further down the line that we preserve the new values and do not overwrite them with the values from DB;
            this.SubscribeEx(this.ObservableForProperty(t => t.TypedViewModel.Alarm.MailingListId), t =>
            {
                // Marks every target entry through DirtyAll.
                DirtyAll();
            });

            this.SubscribeEx(this.ObservableForProperty(t => t.TypedViewModel.Alarm.DelayInMinutes), t =>
            {
                // Same as for the mailing list: any change to DelayInMinutes flags every target.
                DirtyAll();
            });

            RefreshAvailableAlarms();
        }

        /// <summary>
        /// Sets Third on every target entry, including folders; other code can read the flag off
        /// the public DeviceIds.
        /// </summary>
        public void DirtyAll()
        {
            foreach (var item in DeviceIds)
            {
                item.Third = true;
            }
        }

        /// <summary>
        /// Rebuilds AvailableAlarms from the kinds of the selected devices. The guard flag must be
        /// set before Type is touched, or the Type handlers would release licences and replace
        /// TypedViewModel.
        /// </summary>
        private void RefreshAvailableAlarms()
        {
            _preventWhenAnyTrigger = true;

            var tempType = Type;
            // Moving Type to -1 and back means the final assignment differs from the current
            // value, so RaiseAndSetIfChanged raises a change for Type after AvailableAlarms has
            // been replaced.
            Type = (AlarmType)(-1);

            // Only CommDevice containers count, so folder entries, and any id with no matching
            // container, drop out here; a selection of folders alone takes the empty-list branch.
            var devices = JlContext.Client.Containers.Items.Where(t => DeviceIds.Select(d => d.First).Contains(t.Id)).OfType<CommDevice>().ToList();
            // Each flag is true only when every selected device matches. A selection with one
            // BlackVueDevice plus any device that is not a BlackVueDevice makes isDashcam false,
            // so the general kinds are offered instead of DashcamVideo.
            bool isGps = devices.All(t => t != null && t.CommunicationSetting != null && t.CommunicationSetting.GpsSourceType != GpsSourceTypes.None);
            bool isDashcam = devices.All(t => t is BlackVueDevice);
            bool isVms = devices.All(t => t is VmsDevice);
            bool isRadar = devices.All(t => t is RadarDevice || t is SpeedTrailerDevice);
            bool isRadarOrSign = devices.All(t => t is MfiDevice || t is VmsDevice);
            bool isMicrowave = devices.All(t => t is MfiDevice);
            bool isTdSupportingDevice = devices.All(t => t != null && t.CommunicationSetting != null && t.CommunicationSetting.TypeOfProtocol.HasFlag(ProtocolTypes.Mobilicom2_4Ghz));
            bool isTravelTime = devices.All(t => t is RouteDevice);
            bool isTravelTimeThresholds = devices.All(t => t is RouteDevice r && (r.RouteType == RouteTypes.TravelTime || r.RouteType == RouteTypes.TravelTimeCircular));
            bool isWeather = devices.All(t => t is WeatherStationDevice);
            bool isTld = devices.All(t => t is TldDevice);
            bool isTldOrDad = devices.All(t => t is TldDevice || t is DadDevice);

            // With no devices (new alert, folders only or WorkerPresence) every kind is offered;
            // the four kinds added inside the IsJlAdmin block are offered only to admins.
            if (!devices.Any())
            {
                AvailableAlarms = [AlarmType.CommunicationLoss, AlarmType.LowBattery, AlarmType.DefectivePixel, AlarmType.SlowTraffic, AlarmType.Temperature, AlarmType.NoSpeed, AlarmType.BatteryTrend, AlarmType.GeoFence, AlarmType.DashcamVideo, AlarmType.BearingChanged, AlarmType.DisplayChanged,
                    AlarmType.PhasePlanChanged, AlarmType.DeviceOff, AlarmType.RouteLength, AlarmType.IncompleteRoute, AlarmType.LampDefect];
                if (WindowVm.IsJlAdmin)
                {
                    AvailableAlarms.Add(AlarmType.SideOfTheRoadChanged);
                    AvailableAlarms.Add(AlarmType.TrafficDirectionChanged);
                    AvailableAlarms.Add(AlarmType.DeploymentStatusChanged);
                    AvailableAlarms.Add(AlarmType.WorkerPresence);
                }
            }
            else
            {
                // A fresh collection is assigned, so bindings to AvailableAlarms are notified by
                // the setter and not by each Add.
                AvailableAlarms = [];

                // An all-dashcam selection gets DashcamVideo and none of the general device kinds.
                if (isDashcam)
                {
                    AvailableAlarms.Add(AlarmType.DashcamVideo);
                }
                else
                {
                    AvailableAlarms.Add(AlarmType.CommunicationLoss);
                    AvailableAlarms.Add(AlarmType.LowBattery);
                    AvailableAlarms.Add(AlarmType.Temperature);
                    AvailableAlarms.Add(AlarmType.BearingChanged);

                    AvailableAlarms.Add(AlarmType.BatteryTrend);

                    // Non-admins see SideOfTheRoadChanged only when the alert already has that
                    // kind; this uses tempType, because Type is -1 at this point.
                    if (WindowVm.IsJlAdmin || tempType == AlarmType.SideOfTheRoadChanged)
                    {
                        AvailableAlarms.Add(AlarmType.SideOfTheRoadChanged);
                    }
                    if (WindowVm.IsJlAdmin || tempType == AlarmType.TrafficDirectionChanged)
                    {
                        AvailableAlarms.Add(AlarmType.TrafficDirectionChanged);
                    }
                }
                // From here each kind is added when all devices match its condition, independently
                // of the dashcam branch.
                if (isRadarOrSign)
                {
                    AvailableAlarms.Add(AlarmType.DisplayChanged);
                }
                if (isRadar)
                {
                    AvailableAlarms.Add(AlarmType.SlowTraffic);
                    AvailableAlarms.Add(AlarmType.NoSpeed);
                }
                if (isVms)
                {
                    AvailableAlarms.Add(AlarmType.DefectivePixel);
                }
                if (isGps)
                {
                    AvailableAlarms.Add(AlarmType.GeoFence);
                }
                if (isMicrowave)
                {
                    // DeploymentStatusChanged follows the same rule as the other admin-only kinds,
                    // but only when every device is an MfiDevice.
                    if (WindowVm.IsJlAdmin || tempType == AlarmType.DeploymentStatusChanged)
                    {
                        AvailableAlarms.Add(AlarmType.DeploymentStatusChanged);
                    }
                }
                if (isTdSupportingDevice)
                {
                    AvailableAlarms.Add(AlarmType.DeviceOff);
                }
                if (isTravelTime)
                {
                    AvailableAlarms.Add(AlarmType.SlowTraffic);
                    AvailableAlarms.Add(AlarmType.RouteLength);
                }
                // Only TravelTime and TravelTimeCircular routes add NoSpeed and IncompleteRoute;
                // other route types still get SlowTraffic and RouteLength.
                if (isTravelTimeThresholds)
                {
                    AvailableAlarms.Add(AlarmType.NoSpeed);
                    AvailableAlarms.Add(AlarmType.IncompleteRoute);
                }
                if (isWeather)
                {
                    AvailableAlarms.Add(AlarmType.NoSpeed);
                }
                if (isTld)
                {
                    AvailableAlarms.Add(AlarmType.PhasePlanChanged);
                }
                if (isTldOrDad)
                {
                    AvailableAlarms.Add(AlarmType.LampDefect);
                }
            }

            // The kind is restored even if AvailableAlarms no longer contains it.
            Type = tempType;

            // Cleared only at the end, so an exception earlier in the method would leave the Type
            // handlers blocked.
            _preventWhenAnyTrigger= false;
        }

        /// <summary>
        /// Replacing it re-targets the MailingListId and DelayInMinutes subscriptions, which watch
        /// the chain through this property.
        /// </summary>
        public AlertViewModel TypedViewModel
        {
            get => _typedViewModel;
            set => this.RaiseAndSetIfChanged(ref _typedViewModel, value);
        }

        /// <summary>
        /// Changing it triggers both Type handlers, unless _preventWhenAnyTrigger is set.
        /// </summary>
        public AlarmType Type
        {
            get => _type;
            set => this.RaiseAndSetIfChanged(ref _type, value);
        }

        /// <summary>
        /// Setting a new collection notifies the count-label subscription; the pickers instead
        /// modify the existing collection in place.
        /// </summary>
        public ObservableCollection<Triplet<int, bool, bool>> DeviceIds
        {
            get
            {
                return _deviceIds;
            }
            set
            {
                this.RaiseAndSetIfChanged(ref _deviceIds, value);
            }
        }

        public List<int> RemovedDeviceIds
        {
            get
            {
                return _removedDeviceIds;
            }
            set
            {
                this.RaiseAndSetIfChanged(ref _removedDeviceIds, value);
            }
        }

        public string NumberOfDevices
        {
            get
            {
                return _numberOfDevices;
            }
            set
            {
                this.RaiseAndSetIfChanged(ref _numberOfDevices, value);
            }
        }

        public string NumberOfFolders
        {
            get
            {
                return _numberOfFolders;
            }
            set
            {
                this.RaiseAndSetIfChanged(ref _numberOfFolders, value);
            }
        }

        public ObservableCollection<AlarmType> AvailableAlarms
        {
            get
            {
                return _availableAlarms;
            }
            set
            {
                this.RaiseAndSetIfChanged(ref _availableAlarms, value);
            }
        }

        /// <summary>
        /// True while the kind is WorkerPresence, whose target list is the single id-0 entry.
        /// </summary>
        public bool Single
        {
            get => _single;
            set
            {
                this.RaiseAndSetIfChanged(ref _single, value);
            }
        }

        public ReactiveCommand<Unit, Unit> PickDevices { get; private set; }

        public ReactiveCommand<Unit, Unit> PickFolders { get; private set; }

        /// <summary>
        /// The owning window; used for licence bookkeeping, the admin check, mailing lists and the
        /// other alerts checked in the device criterion.
        /// </summary>
        private AutomationManagerViewModel WindowVm { get; set; }
    }
}

/*
 * Wraps each kind of alarm setting in a view model that the settings screen binds to, and reports
 * edits to a shared AlertViewModelBase by calling its DirtyAll method. Some alarms are watched
 * directly and any change to their own property triggers DirtyAll. For geofence, temperature and
 * slow-traffic alarms, an editable view-side value is seeded from the alarm first. A subscription
 * then copies each later edit back into the alarm before calling DirtyAll.
 */
using System.Collections.ObjectModel;
using ReactiveUI;
using BelteDex.JamLogic.Model;
using BelteDex.JamLogic.Model.AlarmSettings;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Containers;
using BelteDex.JamLogic.Model.Translator;

namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels;

/// <summary>
/// Common base that holds the alarm being edited and the AlertViewModelBase that derived classes
/// notify from their change subscriptions.
/// </summary>
public abstract class AlertViewModel : ReactiveObject
{
    private AlarmSetting _alarm;
    protected AlertViewModelBase ViewBase;

    protected AlertViewModel(AlarmSetting alarm, AlertViewModelBase viewBase)
    {
        this.Alarm = alarm;
        ViewBase = viewBase;
    }

    public AlarmSetting Alarm
    {
        get => _alarm;
        set => this.RaiseAndSetIfChanged(ref _alarm, value);
    }
}

public class NoSpeedAlertViewModel : AlertViewModel
{
    /// <summary>
    /// Each read builds a new three-item collection of the options this alarm type offers.
    /// </summary>
    public ObservableCollection<AlarmOptions> AvailableNoSpeedOptions =>
        new ObservableCollection<AlarmOptions>
        {
            AlarmOptions.None,
            AlarmOptions.NoSpeed,
            AlarmOptions.Stopped
        };

    public NoSpeedAlertViewModel(NoSpeedAlarmSetting alarm, AlertViewModelBase viewBase)
        : base(alarm, viewBase)
    {
        // Watches the alarm object itself rather than this view model, so an Options change made
        // through any binding reaches DirtyAll.
        alarm.ObservableForProperty(t => t.Options).SubscribeEx(t =>
        {
            ViewBase.DirtyAll();
        });
    }
}

public class GeoFenceAlertViewModel : AlertViewModel
{
    private DistanceUnit _geoFenceTolerence = new DistanceUnit();

    public GeoFenceAlertViewModel(GeoFenceAlarmSetting alarm, AlertViewModelBase viewBase)
        : base(alarm, viewBase)
    {
        // Seeded before the subscription below is made, so loading the stored tolerance does not
        // itself call DirtyAll.
        GeoFenceTolerence.Metres = (float?) alarm.Tolerance;

        // Fires on ValueSmall of the unit object and writes its Metres back to the alarm; a null
        // Metres is stored as 0.
        this.ObservableForProperty(t => t.GeoFenceTolerence.ValueSmall).SubscribeEx(t =>
        {
            var localAlarm = this.Alarm as GeoFenceAlarmSetting;
            // The as-cast leaves a non-geofence alarm untouched instead of throwing.
            if (localAlarm == null) return;
            localAlarm.Tolerance = GeoFenceTolerence.Metres ?? 0;
            ViewBase.DirtyAll();
        });
    }

    public DistanceUnit GeoFenceTolerence
    {
        get => _geoFenceTolerence;
        set => this.RaiseAndSetIfChanged(ref _geoFenceTolerence, value);
    }
}

public class LowBattAlertViewModel : AlertViewModel
{
    public LowBattAlertViewModel(LowBatteryAlarmSetting alarm, AlertViewModelBase viewBase)
        : base(alarm, viewBase)
    {
        alarm.ObservableForProperty(t => t.Threshold).SubscribeEx(t =>
        {
            ViewBase.DirtyAll();
        });
    }
}

public class SlowTrafficAlertViewModel : AlertViewModel
{
    private ObservableCollection<string> _travelTimeStateList;
    private string _travelTimeStateProp;

    public SlowTrafficAlertViewModel(SlowTrafficAlarmSetting alarm, AlertViewModelBase viewBase)
        : base(alarm, viewBase)
    {
        // Only Slow and Stopped are shown as stored; any other state is displayed as Slow. Because
        // this runs before the subscription below, the alarm keeps its stored state until the user
        // picks a value.
        if (alarm.SlowTrafficState == TravelTimeState.Slow ||
            alarm.SlowTrafficState == TravelTimeState.Stopped)
        {
            TravelTimeStateProp = EnumTranslator.LocalizeSlowTrafficToString(alarm.SlowTrafficState);
        }
        else
        {
            TravelTimeStateProp = EnumTranslator.LocalizeSlowTrafficToString(TravelTimeState.Slow);
        }

        alarm.ObservableForProperty(t => t.IsDownstream).SubscribeEx(t =>
        {
            ViewBase.DirtyAll();
        });

        // Translates the selected localized text back to a TravelTimeState and stores it on the
        // alarm before flagging the base.
        this.ObservableForProperty(t => t.TravelTimeStateProp).SubscribeEx(t =>
        {
            alarm.SlowTrafficState = EnumTranslator.LocalizeSlowTrafficToTt(TravelTimeStateProp);
            ViewBase.DirtyAll();
        });
    }

    public ObservableCollection<string> TravelTimeStateList
    {
        get => new ObservableCollection<string> {"Stopped", "Slow - Stopped"};

        set => this.RaiseAndSetIfChanged(ref _travelTimeStateList, value);
    }

    public string TravelTimeStateProp
    {
        get => _travelTimeStateProp;
        set => this.RaiseAndSetIfChanged(ref _travelTimeStateProp, value);
    }
}

public class TemperatureAlertViewModel : AlertViewModel
{
    private TemperatureUnit _thresholdLow = new TemperatureUnit();
    private TemperatureUnit _thresholdHigh = new TemperatureUnit();

    public TemperatureAlertViewModel(TemperatureAlarmSetting alarm, AlertViewModelBase viewBase)
        : base(alarm, viewBase)
    {
        // Both thresholds are loaded as Celsius before the subscriptions exist, so seeding does
        // not call DirtyAll.
        ThresholdLow.Celsius = (float?) alarm.ThresholdLow;
        ThresholdHigh.Celsius = (float?) alarm.ThresholdHigh;

        // Each handler reacts to Value on its unit object and writes the Celsius reading to the
        // matching alarm threshold; the direct cast requires Alarm to still be a
        // TemperatureAlarmSetting.
        this.ObservableForProperty(t => t.ThresholdLow.Value).SubscribeEx(t =>
        {
            var localAlarm = (TemperatureAlarmSetting) Alarm;
            localAlarm.ThresholdLow = ThresholdLow.Celsius;
            ViewBase.DirtyAll();
        });
        this.ObservableForProperty(t => t.ThresholdHigh.Value).SubscribeEx(t =>
        {
            var localAlarm = (TemperatureAlarmSetting) Alarm;
            localAlarm.ThresholdHigh = ThresholdHigh.Celsius;
            ViewBase.DirtyAll();
        });
    }

    public TemperatureUnit ThresholdLow
    {
        get => _thresholdLow;
        set => this.RaiseAndSetIfChanged(ref _thresholdLow, value);
    }

    public TemperatureUnit ThresholdHigh
    {
        get => _thresholdHigh;
        set => this.RaiseAndSetIfChanged(ref _thresholdHigh, value);
    }
}

public class BearingChangedViewModel : AlertViewModel
{
    public BearingChangedViewModel(BearingChangedAlarmSetting alarm, AlertViewModelBase viewBase)
        : base(alarm, viewBase)
    {
        alarm.ObservableForProperty(t => t.Threshold).SubscribeEx(t =>
        {
            ViewBase.DirtyAll();
        });
    }
}

public class RouteLengthAlertViewModel : AlertViewModel
{
    public RouteLengthAlertViewModel(RouteLengthChangedAlarmSetting alarm, AlertViewModelBase viewBase)
        : base(alarm, viewBase)
    {
        // Observes the nested Metres of the alarm's Threshold, so only a change to that distance
        // value calls DirtyAll.
        alarm.ObservableForProperty(t => t.Threshold.Metres).SubscribeEx(t =>
        {
            ViewBase.DirtyAll();
        });
    }
}

public class WorkerPresenceAlertViewModel : AlertViewModel
{
    public WorkerPresenceAlertViewModel(WorkerPresenceAlarmSetting alarm, AlertViewModelBase viewBase)
        : base(alarm, viewBase)
    {
        alarm.ObservableForProperty(t => t.Options)
            .SubscribeEx(t => { ViewBase.DirtyAll(); });
    }
}

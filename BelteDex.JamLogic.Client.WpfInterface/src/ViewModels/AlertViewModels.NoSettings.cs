/*
 * Each class turns one kind of alarm setting into an alert row by passing the setting and the
 * owning AlertViewModelBase straight to AlertViewModel's constructor. None of them adds a member,
 * so every row behaves exactly as AlertViewModel does. What differs is only the setting type each
 * constructor accepts, which stops a row from being built over another kind's setting.
 */
using BelteDex.JamLogic.Model.AlarmSettings;

namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels;

// The alert rows whose alarm has no setting of its own: only the delay and the mailing list of
// AlarmSetting, which AlertViewModelBase watches for all kinds.

public class CommLossAlertViewModel : AlertViewModel
{
    /// <summary>
    /// The typed parameter is the whole difference from AlertViewModel: passing a setting of
    /// another alarm kind fails at compile time.
    /// </summary>
    public CommLossAlertViewModel(CommunicationLossAlarmSetting alarm, AlertViewModelBase viewBase)
        : base(alarm, viewBase)
    {
    }
}

public class DefectivePixelAlertViewModel : AlertViewModel
{
    public DefectivePixelAlertViewModel(DefectivePixelAlarmSettings alarm, AlertViewModelBase viewBase)
        : base(alarm, viewBase)
    {
    }
}

public class DashcamAlertViewModel : AlertViewModel
{
    public DashcamAlertViewModel(DashcamAlarmSetting alarm, AlertViewModelBase viewBase)
        : base(alarm, viewBase)
    {
    }
}

public class BatteryTrendAlertViewModel : AlertViewModel
{
    public BatteryTrendAlertViewModel(BatteryTrendAlarmSetting alarm, AlertViewModelBase viewBase)
        : base(alarm, viewBase)
    {
    }
}

public class DisplayChangedViewModel : AlertViewModel
{
    public DisplayChangedViewModel(DisplayChangedAlarmSetting alarm, AlertViewModelBase viewBase)
        : base(alarm, viewBase)
    {
    }
}

/// <summary>
/// As in the neighbouring classes, viewBase is only passed on here; any watching of the setting
/// happens in the base.
/// </summary>
public class SideOfTheRoadChangedViewModel : AlertViewModel
{
    public SideOfTheRoadChangedViewModel(SideOfTheRoadChangedAlarmSetting alarm, AlertViewModelBase viewBase)
        : base(alarm, viewBase)
    {
    }
}

public class TrafficDirectionChangedViewModel : AlertViewModel
{
    public TrafficDirectionChangedViewModel(TrafficDirectionChangedAlarmSetting alarm, AlertViewModelBase viewBase)
        : base(alarm, viewBase)
    {
    }
}

public class DeploymentStatusChangedViewModel : AlertViewModel
{
    public DeploymentStatusChangedViewModel(DeploymentStatusChangedAlarmSetting alarm, AlertViewModelBase viewBase)
        : base(alarm, viewBase)
    {
    }
}

public class DeviceOffAlertViewModel : AlertViewModel
{
    public DeviceOffAlertViewModel(DeviceOffAlarmSetting alarm, AlertViewModelBase viewBase)
        : base(alarm, viewBase)
    {
    }
}

public class IncompleteRouteAlertViewModel : AlertViewModel
{
    public IncompleteRouteAlertViewModel(IncompleteRouteAlarmSetting alarm, AlertViewModelBase viewBase)
        : base(alarm, viewBase)
    {
    }
}

public class LampDefectAlertViewModel : AlertViewModel
{
    public LampDefectAlertViewModel(LampDefectAlarmSetting alarm, AlertViewModelBase viewBase)
        : base(alarm, viewBase)
    {
    }
}

/// <summary>
/// A new alarm kind without settings of its own follows the same pattern: a subclass whose
/// constructor takes that kind's setting type and calls base.
/// </summary>
public class PhasePlanChangedViewModel : AlertViewModel
{
    public PhasePlanChangedViewModel(PhasePlanChangedAlarmSetting alarm, AlertViewModelBase viewBase)
        : base(alarm, viewBase)
    {
    }
}

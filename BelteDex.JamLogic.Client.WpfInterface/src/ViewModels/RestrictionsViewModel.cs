using ReactiveUI;
using BelteDex.JamLogic.Model.WZDx.Database;
using BelteDex.JamLogic.Model.WZDx.Enum;

namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels;

/// <summary>
/// Wraps one stored lane Restriction (a row of LaneViewModel.RestrictionsList) and copies edits of
/// its type, value and unit back to it as they happen.
/// </summary>
public class RestrictionsViewModel : ReactiveObject
{
    private RestrictionTypeV41 _restrictionType;
    private double? _value;
    private UnitOfMeasurement? _unit;

    public RestrictionsViewModel(Restriction restriction)
    {
        Restriction = restriction;

        RestrictionType = restriction.Type;
        Value = restriction.Value;
        Unit = restriction.Unit;

        // Observed only after the stored values are copied, so creating the row leaves the
        // record untouched.
        RxHelpers.SubscribeEx(this.ObservableForProperty(t => t.RestrictionType, t => t), t => { Restriction.Type = t; });
        RxHelpers.SubscribeEx(this.ObservableForProperty(t => t.Value, t => t), t => { Restriction.Value = t; });
        RxHelpers.SubscribeEx(this.ObservableForProperty(t => t.Unit, t => t), t => { Restriction.Unit = t; });
    }

    public Restriction Restriction { get; }

    public RestrictionTypeV41 RestrictionType
    {
        get => _restrictionType;
        set => this.RaiseAndSetIfChanged(ref _restrictionType, value);
    }

    public double? Value
    {
        get => _value;
        set => this.RaiseAndSetIfChanged(ref _value, value);
    }

    public UnitOfMeasurement? Unit
    {
        get => _unit;
        set => this.RaiseAndSetIfChanged(ref _unit, value);
    }
}

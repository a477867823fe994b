/*
 * Wraps one Lane model for editing in a WPF view and exposes its edge reference, order, status,
 * type and restrictions as change-notifying properties. The constructor copies the model's values
 * in, then subscribes so that later property edits are written back into the same Lane object.
 * Restriction commands change the view-model collection and the model's list together.
 */
using ReactiveUI;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using System.Text.RegularExpressions;
using BelteDex.JamLogic.Model.WZDx.Database;
using BelteDex.JamLogic.Model.WZDx.Enum;
using BelteDex.JamLogic.Model.WZDx;
using System.Reactive;

namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels;

public class LaneViewModel : ReactiveObject
{
    private Lane _lanes;
    private LaneEdgeReference? _laneEdgeReference;
    private int _laneOrder;
    private LaneStatus _laneStatus;
    private LaneTypeV41 _laneType;

    private ObservableCollection<RestrictionsViewModel> _restrictionsList = new();

    public LaneViewModel(Lane lane)
    {
        Lanes = lane;

        LaneEdgeReference = lane.LaneEdgeReference;
        LaneOrder = lane.LaneOrder;
        LaneStatus = lane.LaneStatus;
        // The model stores the older lane type enum while the view works in V4.1, so the value is
        // converted here on read and converted back in the LaneType subscription below.
        LaneType = WzdxUtility.LaneTypeV20ToV41(lane.LaneType);

        // Each existing restriction gets its own wrapper, so the collection starts in the same
        // order as the model's list.
        RestrictionsList = new ObservableCollection<RestrictionsViewModel>(Lanes.LaneRestrictionList
            .Select(t => new RestrictionsViewModel(t)));

        // Adds the new wrapper's Restriction to the lane's list as well, so the model gains the
        // entry without any separate save step.
        AddRestrictions = ReactiveCommand.Create(() =>
        {
            var restriction = new RestrictionsViewModel(new Restriction());
            RestrictionsList.Add(restriction);
            Lanes.LaneRestrictionList.Add(restriction.Restriction);
        });

        // Both removals go by reference, so the wrapper passed as the command parameter must be
        // one of the items in RestrictionsList.
        DeleteRestrictions = ReactiveCommand.Create((RestrictionsViewModel t) => { RestrictionsList.Remove(t); Lanes.LaneRestrictionList.Remove(t.Restriction); });

        // These subscriptions are set up after the initial copy above, so those first assignments
        // are not written back into the model.
        RxHelpers.SubscribeEx(
            this.ObservableForProperty(t => t.LaneOrder, t => t),
            t => { Lanes.LaneOrder = LaneOrder; }
        );

        RxHelpers.SubscribeEx(
            this.ObservableForProperty(t => t.LaneType, t => t),
            t => { Lanes.LaneType = WzdxUtility.LaneTypeNewToOld(LaneType); }
        );

        // A null edge reference is stored in the model as the enum's default value.
        RxHelpers.SubscribeEx(
            this.ObservableForProperty(t => t.LaneEdgeReference, t => t),
            t => { Lanes.LaneEdgeReference = LaneEdgeReference.GetValueOrDefault(); }
        );

        RxHelpers.SubscribeEx(
            this.ObservableForProperty(t => t.LaneStatus, t => t),
            t => { Lanes.LaneStatus = LaneStatus; }
        );
    }

    /// <summary>
    /// Setting Handled to true stops the typed text from reaching the control. For example "3"
    /// passes, while "a" or "3a" contains a character outside 1 to 9, matches, and is blocked.
    /// </summary>
    public void RegexMethod(object sender, TextCompositionEventArgs e)
    {
        string number = @"[^1-9]+";
        e.Handled = Regex.IsMatch(e.Text, number);
    }

    public Lane Lanes
    {
        get => _lanes;
        set => this.RaiseAndSetIfChanged(ref _lanes, value);
    }

    public ObservableCollection<RestrictionsViewModel> RestrictionsList
    {
        get => _restrictionsList;
        set => this.RaiseAndSetIfChanged(ref _restrictionsList, value);
    }

    public LaneEdgeReference? LaneEdgeReference
    {
        get => _laneEdgeReference;
        set => this.RaiseAndSetIfChanged(ref _laneEdgeReference, value);
    }

    public int LaneOrder
    {
        get => _laneOrder;
        set => this.RaiseAndSetIfChanged(ref _laneOrder, value);
    }

    public LaneStatus LaneStatus
    {
        get => _laneStatus;
        set => this.RaiseAndSetIfChanged(ref _laneStatus, value);
    }

    public LaneTypeV41 LaneType
    {
        get => _laneType;
        set => this.RaiseAndSetIfChanged(ref _laneType, value);
    }

    public ReactiveCommand<Unit, Unit> AddRestrictions { get; private set; }
    public ReactiveCommand<RestrictionsViewModel, Unit> DeleteRestrictions { get; private set; }
}

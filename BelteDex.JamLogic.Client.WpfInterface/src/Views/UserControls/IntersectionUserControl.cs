/*
 * A WPF control that lays out traffic-light heads for an intersection shape and keeps them in step
 * with an editable phase. Setting Pattern rebuilds Signals with one head per approach. Setting
 * CurrentPhase, or changing any of that phase's four side states, copies those states onto the
 * heads using a fixed index-to-side mapping. Clicking a lamp runs a routed command that reseeds a
 * PtssDirectionsAlgo from the phase, asks it for the clicked head's next direction and writes that
 * direction back into the phase. That write in turn refreshes the heads through the phase
 * subscription. The index order must stay the same where heads are built, seeded, read back and
 * written.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using ReactiveUI;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.TrafficLight;

namespace BelteDex.JamLogic.Client.WpfInterface.Views.UserControls;

/// <summary>
/// Lookless control: its visuals come from the style found under its own type key, set in the
/// static constructor, and it exposes lamp clicks as three routed commands.
/// </summary>
public class IntersectionUserControl : Control
{
    /// <summary>
    /// Subscription to the side states of whichever phase is current. It is replaced on each
    /// CurrentPhase change, so edits to an earlier phase no longer reach the heads.
    /// </summary>
    private IDisposable? _phaseWhenAnyDisposable;

    /// <summary>
    /// Rebuilt from scratch by ResetDirections for each non-null phase. OnGreenLampClick reads it
    /// only after calling ResetDirections with a non-null phase, so it has been assigned by then.
    /// </summary>
    private PtssDirectionsAlgo _algo = null!;

    /// <summary>
    /// Registers the five dependency properties with their defaults and change callbacks. Pattern
    /// defaults to Undefined, so Signals stays null until Pattern is given another value or Signals
    /// is set directly.
    /// </summary>
    static IntersectionUserControl()
    {
        SignalsProperty = DependencyProperty.Register(nameof(Signals), typeof(ObservableCollection<Ptss>), typeof(IntersectionUserControl),
            new FrameworkPropertyMetadata(null, OnSignalsChanged));

        TurnOffTheLightProperty = DependencyProperty.Register(nameof(TurnOffTheLight), typeof(bool), typeof(IntersectionUserControl),
            new FrameworkPropertyMetadata(false, TurnOffTheLightChanged));

        PatternProperty = DependencyProperty.Register(nameof(Pattern), typeof(Pattern), typeof(IntersectionUserControl),
            new FrameworkPropertyMetadata(Pattern.Undefined, OnPatternChanged));

        DrivingSideProperty = DependencyProperty.Register(nameof(DrivingSide), typeof(DrivingSide), typeof(IntersectionUserControl),
            new FrameworkPropertyMetadata(DrivingSide.Left, OnDrivingSideChanged));

        CurrentPhaseProperty = DependencyProperty.Register(nameof(CurrentPhase), typeof(TrafficLightPhase), typeof(IntersectionUserControl),
            new FrameworkPropertyMetadata(null, OnCurrentPhaseChanged));

        RedLampClick = new RoutedCommand(nameof(RedLampClick), typeof(IntersectionUserControl));
        YellowLampClick = new RoutedCommand(nameof(YellowLampClick), typeof(IntersectionUserControl));
        GreenLampClick = new RoutedCommand(nameof(GreenLampClick), typeof(IntersectionUserControl));

        // Points default style lookup at this type, so a theme style keyed by
        // IntersectionUserControl supplies the template.
        DefaultStyleKeyProperty.OverrideMetadata(typeof(IntersectionUserControl), new FrameworkPropertyMetadata(typeof(IntersectionUserControl)));
    }

    private readonly DispatcherTimer _animationTimer = new();

    /// <summary>
    /// Binds all three lamp commands on this instance, so elements inside the template can raise
    /// them with a head as the command parameter.
    /// </summary>
    public IntersectionUserControl()
    {
        CommandBindings.Add(new CommandBinding(GreenLampClick, OnGreenLampClick));
        CommandBindings.Add(new CommandBinding(YellowLampClick, OnYellowLampClick));
        CommandBindings.Add(new CommandBinding(RedLampClick, OnRedLampClick));

        _animationTimer.Tick += AnimationTimer_Tick;

        // The outer subscription follows CurrentPhase itself. Each new value disposes the previous
        // inner subscription before watching the new phase, so at most one phase is observed at a
        // time.
        this.WhenAnyValue(t => t.CurrentPhase).SubscribeEx(t =>
        {
            _phaseWhenAnyDisposable?.Dispose();
            // A change to BottomState, LeftState, RightState or TopState re-syncs every head. For
            // a null phase the field becomes null and nothing is watched.
            _phaseWhenAnyDisposable = CurrentPhase?.WhenAnyValue(v => v.BottomState, v => v.LeftState, v => v.RightState, v => v.TopState)
                .SubscribeEx(_ => CurrentPhase_PropertyChanged());
        });
    }

    /// <summary>
    /// Switches the timer off on the first tick after the control becomes disabled; while the
    /// control is enabled the tick does nothing.
    /// </summary>
    private void AnimationTimer_Tick(object o, EventArgs e)
    {
        if (!IsEnabled) _animationTimer.IsEnabled = false;
    }

    /// <summary>
    /// Creates a fresh algorithm for the current Pattern and seeds both it and the matching heads
    /// with the phase's side states. The algorithm therefore reflects the phase as it is now rather
    /// than earlier clicks. Signals must already hold the heads for this Pattern, which
    /// OnPatternChanged ensures by assigning Signals first.
    /// </summary>
    private void ResetDirections(TrafficLightPhase? newPhase)
    {
        // A null phase leaves the previous algorithm and the heads' directions untouched.
        if (newPhase is null)
            return;

        _algo = new PtssDirectionsAlgo(Pattern);
        // The index order here has to match the order the heads are added in OnPatternChanged and
        // the mapping in SetPhaseDirection and CurrentPhase_PropertyChanged; e.g. in T
        // index 2 is the East head and carries RightState.
        switch (Pattern)
        {
            case Pattern.Cross:
                _algo.SetDirection(0, newPhase.BottomState);
                Signals[0].Direction = newPhase.BottomState;
                _algo.SetDirection(1, newPhase.LeftState);
                Signals[1].Direction = newPhase.LeftState;
                _algo.SetDirection(2, newPhase.TopState);
                Signals[2].Direction = newPhase.TopState;
                _algo.SetDirection(3, newPhase.RightState);
                Signals[3].Direction = newPhase.RightState;
                break;

            case Pattern.T:
                _algo.SetDirection(0, newPhase.BottomState);
                Signals[0].Direction = newPhase.BottomState;
                _algo.SetDirection(1, newPhase.LeftState);
                Signals[1].Direction = newPhase.LeftState;
                _algo.SetDirection(2, newPhase.RightState);
                Signals[2].Direction = newPhase.RightState;
                break;

            // TwoWay and Shuttle share one West/East layout, so only LeftState and RightState are
            // used. For Undefined no case matches and the new algorithm is left unseeded.
            case Pattern.TwoWay:
            case Pattern.Shuttle:
                _algo.SetDirection(0, newPhase.LeftState);
                Signals[0].Direction = newPhase.LeftState;
                _algo.SetDirection(1, newPhase.RightState);
                Signals[1].Direction = newPhase.RightState;
                break;

            case Pattern.One:
                _algo.SetDirection(0, newPhase.BottomState);
                Signals[0].Direction = newPhase.BottomState;
                break;
        }
    }

    /// <summary>
    /// Writes a head's direction back into the matching side of CurrentPhase, using the same index
    /// mapping as ResetDirections. An index outside the pattern's range, such as -1 when the
    /// clicked head is not in Signals, matches no branch and changes nothing. Each write can fire
    /// the phase subscription and re-sync the heads.
    /// </summary>
    private void SetPhaseDirection(int index, Direction dir)
    {
        if (CurrentPhase is null)
            return;

        switch (Pattern)
        {
            case Pattern.Cross:
                if (index is 0) CurrentPhase.BottomState = dir;
                else
                if (index is 1) CurrentPhase.LeftState = dir;
                else
                if (index is 2) CurrentPhase.TopState = dir;
                else
                if (index is 3) CurrentPhase.RightState = dir;
                break;

            case Pattern.T:
                if (index is 0) CurrentPhase.BottomState = dir;
                else
                if (index is 1) CurrentPhase.LeftState = dir;
                else
                if (index is 2) CurrentPhase.RightState = dir;
                break;

            case Pattern.TwoWay:
            case Pattern.Shuttle:
                if (index is 0) CurrentPhase.LeftState = dir;
                else
                    if (index is 1) CurrentPhase.RightState = dir;
                break;

            case Pattern.One:
                if (index is 0) CurrentPhase.BottomState = dir;
                break;
        }
    }

    #region Signals (Dependency Property)

    /// <summary>
    /// The getter reads the dependency property once and serves later reads from a field until
    /// OnSignalsChanged marks that field stale. The setter refreshes the field right after
    /// SetValue, whose callback has just invalidated it.
    /// </summary>
    [Description("Gets or sets comment.")]
    [Category("Custom Properties")]
    [DefaultValue(null)]
    public ObservableCollection<Ptss> Signals { [DebuggerStepThrough] get { if (!_isCachedSignalsValueValid) { _cachedSignalsValue = (ObservableCollection<Ptss>)GetValue(SignalsProperty)!; _isCachedSignalsValueValid = true; } return _cachedSignalsValue!; } [DebuggerStepThrough] set { SetValue(SignalsProperty, value); _cachedSignalsValue = value; _isCachedSignalsValueValid = true; } }

    /// <summary>Identifies the <see cref="Signals"/> dependency property.</summary>
    /// <returns>The identifier for the <see cref="Signals"/> dependency property.</returns>
    /// <devdoc>
    ///   <para>
    ///     Identifies the SignalsProperty dependency property.
    ///     Wrapper properties for this property should use the
    ///     following form:
    ///   </para>
    ///   <code>
    ///     public Mood Mood
    ///     {
    ///         get { return (Mood) GetValue(SignalsProperty); }
    ///         set { SetValue(SignalsProperty, value); }
    ///     }
    ///   </code>
    /// </devdoc>
    public static readonly DependencyProperty SignalsProperty;

    /// <summary>
    /// False after OnSignalsChanged; true once the getter or setter has stored the current value.
    /// </summary>
    private bool _isCachedSignalsValueValid;
    private ObservableCollection<Ptss>? _cachedSignalsValue;

    /// <summary>
    /// Only invalidates the cached value; the next Signals read goes back to GetValue.
    /// </summary>
    [DebuggerStepThrough] private static void OnSignalsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) { IntersectionUserControl? obj = d as IntersectionUserControl; if (obj is not null) obj._isCachedSignalsValueValid = false; }

    #endregion

    #region TurnOffTheLight (Dependency Property)

    [Description("Gets or sets comment.")]
    [Category("Custom Properties")]
    [DefaultValue(false)]
    public bool TurnOffTheLight { [DebuggerStepThrough] get { return (bool)GetValue(TurnOffTheLightProperty)!; } [DebuggerStepThrough] set { SetValue(TurnOffTheLightProperty, value); } }

    /// <summary>Identifies the <see cref="TurnOffTheLight"/> dependency property.</summary>
    /// <returns>The identifier for the <see cref="TurnOffTheLight"/> dependency property.</returns>
    /// <devdoc>
    ///   <para>
    ///     Identifies the TurnOffTheLightProperty dependency property.
    ///     Wrapper properties for this property should use the
    ///     following form:
    ///   </para>
    ///   <code>
    ///     public Mood Mood
    ///     {
    ///         get { return (Mood) GetValue(TurnOffTheLightProperty); }
    ///         set { SetValue(TurnOffTheLightProperty, value); }
    ///     }
    ///   </code>
    /// </devdoc>
    public static readonly DependencyProperty TurnOffTheLightProperty;

    /// <summary>
    /// Pushes the new flag to every existing head. Heads built later get it copied in
    /// OnPatternChanged, and CurrentPhase_PropertyChanged reapplies it on each phase edit.
    /// </summary>
    private static void TurnOffTheLightChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        IntersectionUserControl? obj = d as IntersectionUserControl;
        if (obj?.Signals is null)
            return;

        foreach (Ptss p in obj.Signals)
            p.TurnOffTheLight = (bool)e.NewValue;
    }

    #endregion

    #region Pattern (Dependency Property)

    [Description("Gets or sets comment.")]
    [Category("Custom Properties")]
    [DefaultValue(Pattern.Cross)]
    public Pattern Pattern { [DebuggerStepThrough] get { if (!_isCachedPatternValueValid) { _cachedPatternValue = (Pattern)GetValue(PatternProperty)!; _isCachedPatternValueValid = true; } return _cachedPatternValue; } [DebuggerStepThrough] set { SetValue(PatternProperty, value); _cachedPatternValue = value; _isCachedPatternValueValid = true; } }

    /// <summary>Identifies the <see cref="Pattern"/> dependency property.</summary>
    /// <returns>The identifier for the <see cref="Pattern"/> dependency property.</returns>
    /// <devdoc>
    ///   <para>
    ///     Identifies the PatternProperty dependency property.
    ///     Wrapper properties for this property should use the
    ///     following form:
    ///   </para>
    ///   <code>
    ///     public Mood Mood
    ///     {
    ///         get { return (Mood) GetValue(PatternProperty); }
    ///         set { SetValue(PatternProperty, value); }
    ///     }
    ///   </code>
    /// </devdoc>
    public static readonly DependencyProperty PatternProperty;

    private bool _isCachedPatternValueValid;
    private Pattern _cachedPatternValue;

    /// <summary>
    /// Replaces Signals with a new collection holding one head per approach of the new pattern,
    /// then reseeds directions from the current phase. Code still holding the old collection keeps
    /// the old heads. Undefined gives an empty collection.
    /// </summary>
    [DebuggerStepThrough] private static void OnPatternChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        IntersectionUserControl? o = d as IntersectionUserControl;
        if (o is null)
            return;

        // Clearing the cache here makes the Pattern read inside ResetDirections return the new
        // value.
        o._isCachedPatternValueValid = false;

        ObservableCollection<Ptss> signals = new();

        switch ((Pattern)e.NewValue)
        {
            case Pattern.Cross:
                // Each head gets its position and a 1-based number, and inherits the control's
                // current TurnOffTheLight so it matches the other heads.
                signals.Add(new Ptss(Position.South, 1) { TurnOffTheLight = o.TurnOffTheLight });
                signals.Add(new Ptss(Position.West, 2) { TurnOffTheLight = o.TurnOffTheLight });
                signals.Add(new Ptss(Position.North, 3) { TurnOffTheLight = o.TurnOffTheLight });
                signals.Add(new Ptss(Position.East, 4) { TurnOffTheLight = o.TurnOffTheLight });

                break;

            case Pattern.T:
                signals.Add(new Ptss(Position.South, 1) { TurnOffTheLight = o.TurnOffTheLight });
                signals.Add(new Ptss(Position.West, 2) { TurnOffTheLight = o.TurnOffTheLight });
                signals.Add(new Ptss(Position.East, 3) { TurnOffTheLight = o.TurnOffTheLight });
                break;

            case Pattern.TwoWay:
            case Pattern.Shuttle:
                signals.Add(new Ptss(Position.West, 1) { TurnOffTheLight = o.TurnOffTheLight });
                signals.Add(new Ptss(Position.East, 2) { TurnOffTheLight = o.TurnOffTheLight });
                break;

            case Pattern.One:
                signals.Add(new Ptss(Position.South, 1) { TurnOffTheLight = o.TurnOffTheLight });
                break;
        }

        // This must come before ResetDirections, which indexes Signals by position. Otherwise it
        // would use the previous pattern's heads or run past their end.
        o.Signals = signals;
        o.ResetDirections(o.CurrentPhase);
    }

    #endregion

    #region DrivingSide (Dependency Property)

    [Description("Gets or sets comment.")]
    [Category("Custom Properties")]
    [DefaultValue(DrivingSide.Left)]
    public DrivingSide DrivingSide { [DebuggerStepThrough] get { if (!_isCachedDrivingSideValueValid) { _cachedDrivingSideValue = (DrivingSide)GetValue(DrivingSideProperty)!; _isCachedDrivingSideValueValid = true; } return _cachedDrivingSideValue; } [DebuggerStepThrough] set { SetValue(DrivingSideProperty, value); _cachedDrivingSideValue = value; _isCachedDrivingSideValueValid = true; } }

    /// <summary>Identifies the <see cref="DrivingSide"/> dependency property.</summary>
    /// <returns>The identifier for the <see cref="DrivingSide"/> dependency property.</returns>
    /// <devdoc>
    ///   <para>
    ///     Identifies the DrivingSideProperty dependency property.
    ///     Wrapper properties for this property should use the
    ///     following form:
    ///   </para>
    ///   <code>
    ///     public Mood Mood
    ///     {
    ///         get { return (Mood) GetValue(DrivingSideProperty); }
    ///         set { SetValue(DrivingSideProperty, value); }
    ///     }
    ///   </code>
    /// </devdoc>
    public static readonly DependencyProperty DrivingSideProperty;

    private bool _isCachedDrivingSideValueValid;
    private DrivingSide _cachedDrivingSideValue;

    /// <summary>
    /// Only invalidates the cached DrivingSide value.
    /// </summary>
    [DebuggerStepThrough] private static void OnDrivingSideChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) { IntersectionUserControl? obj = d as IntersectionUserControl; if (obj is not null) obj._isCachedDrivingSideValueValid = false; }

    #endregion

    #region CurrentPhase (Dependency Property)

    [Description("Gets or sets comment.")]
    [Category("Custom Properties")]
    [DefaultValue(null)]
    public TrafficLightPhase CurrentPhase { [DebuggerStepThrough] get { if (!_isCachedCurrentPhaseValueValid) { _cachedCurrentPhaseValue = (TrafficLightPhase)GetValue(CurrentPhaseProperty)!; _isCachedCurrentPhaseValueValid = true; } return _cachedCurrentPhaseValue; } [DebuggerStepThrough] set { SetValue(CurrentPhaseProperty, value); _cachedCurrentPhaseValue = value; _isCachedCurrentPhaseValueValid = true; } }

    /// <summary>Identifies the <see cref="CurrentPhase"/> dependency property.</summary>
    /// <returns>The identifier for the <see cref="CurrentPhase"/> dependency property.</returns>
    /// <devdoc>
    ///   <para>
    ///     Identifies the CurrentPhaseProperty dependency property.
    ///     Wrapper properties for this property should use the
    ///     following form:
    ///   </para>
    ///   <code>
    ///     public Mood Mood
    ///     {
    ///         get { return (Mood) GetValue(CurrentPhaseProperty); }
    ///         set { SetValue(CurrentPhaseProperty, value); }
    ///     }
    ///   </code>
    /// </devdoc>
    public static readonly DependencyProperty CurrentPhaseProperty;

    private bool _isCachedCurrentPhaseValueValid;
    private TrafficLightPhase _cachedCurrentPhaseValue = null!;

    /// <summary>
    /// Clears the cache and reseeds the heads and algorithm from the new phase. The constructor's
    /// WhenAnyValue subscription takes over watching that phase's later edits.
    /// </summary>
    [DebuggerStepThrough] private static void OnCurrentPhaseChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        IntersectionUserControl? obj = d as IntersectionUserControl;
        if (obj is not null)
        {
            obj._isCachedCurrentPhaseValueValid = false;
            obj.ResetDirections(e.NewValue as TrafficLightPhase);
        }
    }

    /// <summary>
    /// Called through the inner phase subscription. It reapplies TurnOffTheLight and the mapped
    /// side state to each head, for example in Cross a TopState change updates Signals[2], the
    /// North head. It reads CurrentPhase and Signals without null checks, so a phase must be
    /// present and Signals must match Pattern when it fires.
    /// </summary>
    private void CurrentPhase_PropertyChanged()
    {
        switch (Pattern)
        {
            case Pattern.Cross:
                Signals[0].TurnOffTheLight = TurnOffTheLight;
                Signals[0].Direction = CurrentPhase!.BottomState;
                Signals[1].TurnOffTheLight = TurnOffTheLight;
                Signals[1].Direction = CurrentPhase.LeftState;
                Signals[2].TurnOffTheLight = TurnOffTheLight;
                Signals[2].Direction = CurrentPhase.TopState;
                Signals[3].TurnOffTheLight = TurnOffTheLight;
                Signals[3].Direction = CurrentPhase.RightState;
                break;

            case Pattern.T:
                Signals[0].TurnOffTheLight = TurnOffTheLight;
                Signals[0].Direction = CurrentPhase!.BottomState;
                Signals[1].TurnOffTheLight = TurnOffTheLight;
                Signals[1].Direction = CurrentPhase.LeftState;
                Signals[2].TurnOffTheLight = TurnOffTheLight;
                Signals[2].Direction = CurrentPhase.RightState;
                break;

            case Pattern.TwoWay:
            case Pattern.Shuttle:
                Signals[0].TurnOffTheLight = TurnOffTheLight;
                Signals[0].Direction = CurrentPhase!.LeftState;
                Signals[1].TurnOffTheLight = TurnOffTheLight;
                Signals[1].Direction = CurrentPhase.RightState;
                break;

            case Pattern.One:
                Signals[0].TurnOffTheLight = TurnOffTheLight;
                Signals[0].Direction = CurrentPhase!.BottomState;
                break;
        }
    }

    #endregion

    /// <summary>
    /// Raised from the template with the clicked head as the parameter and handled through the
    /// binding added in the constructor.
    /// </summary>
    public static RoutedCommand RedLampClick;

    /// <summary>
    /// Red and yellow lamps act exactly like green: any lamp on a head cycles that head's
    /// direction.
    /// </summary>
    public void OnRedLampClick(object sender, ExecutedRoutedEventArgs args)
    {
        OnGreenLampClick(sender, args);
    }

    public static RoutedCommand YellowLampClick;

    public void OnYellowLampClick(object sender, ExecutedRoutedEventArgs args)
    {
        OnGreenLampClick(sender, args);
    }

    public static RoutedCommand GreenLampClick;

    /// <summary>
    /// Advances the clicked head to its next direction. The algorithm is reseeded from the phase
    /// first, so its choice accounts for the other heads' current directions. When it returns
    /// Undefined for a multi-head pattern, every head is cleared and the clicked head cycles again
    /// from that empty state. For One the result is written as is, even Undefined.
    /// </summary>
    public void OnGreenLampClick(object sender, ExecutedRoutedEventArgs args)
    {
        // A parameter that is not a head in Signals yields -1, which SetPhaseDirection later
        // ignores.
        int index = Signals.IndexOf(args.Parameter as Ptss);
        if (CurrentPhase is null)
            return;
        // Reseeding discards algorithm state left by earlier clicks, so the phase alone decides
        // which directions the heads hold.
        ResetDirections(CurrentPhase);
        Direction dir = _algo.CycleDirection(index);
        // For example, with Cross and index 1, a defined result goes into LeftState and the method
        // ends here.
        if (Pattern is Pattern.One || dir is not Direction.Undefined)
        {
            SetPhaseDirection(index, dir);
            return;
        }

        //  reset and retry
        for (int i = 0; i < _algo.NbPtss; i++)
        {
            // Clears the algorithm and the phase together for every head the algorithm counts,
            // keeping the two matched. Each phase write can also re-sync the heads.
            _algo.SetDirection(i, Direction.Undefined);
            SetPhaseDirection(i, Direction.Undefined);
        }

        // The second cycle starts from all heads Undefined, and its result is written whether or
        // not it is Undefined.
        SetPhaseDirection(index, _algo.CycleDirection(index));
    }
}

/*
 * Stores the slow-traffic alarm settings: options, two durations and a travel-time state. Each
 * setter skips unchanged values and raises a change notification. IsDownstream is a bool view over
 * Options and is excluded from protobuf serialization, so only Options carries that state.
 */
using ProtoBuf;
using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.Model.AlarmSettings;

[Serializable]
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class SlowTrafficAlarmSetting : AlarmSetting
{
    public SlowTrafficAlarmSetting() => Type = AlarmType.SlowTraffic;

    private AlarmOptions options;
    private TimeSpan     slowTime;
    private TimeSpan     infiniteTime;
    private TravelTimeState slowTrafficState;

    public AlarmOptions Options { get => options;
        set
        {
            if ( options == value )
                return;

            options = value;
            // IsDownstream is derived from Options, so it must be announced whenever Options
            // changes, or a binding to the bool would go stale.
            OnPropertyChanged( nameof( IsDownstream ) );
            OnPropertyChanged( nameof( Options ) );
        }
    }

    [ProtoIgnore]
    public bool IsDownstream { get => Options == AlarmOptions.IsDownstream;
        set
        {
            if ( IsDownstream == value )
                return;

            // Clearing it sets Options to None, not to whatever value Options held before.
            Options = value ? AlarmOptions.IsDownstream : AlarmOptions.None;

            OnPropertyChanged( nameof( IsDownstream ) );
        }
    }

    public TimeSpan SlowTime { get => slowTime;
        set
        {
            // TimeSpan.Equals compares ticks, so only an identical duration counts as unchanged.
            if ( TimeSpan.Equals( slowTime, value ) )
                return;

            slowTime = value;
            OnPropertyChanged( nameof( SlowTime ) );
        }
    }

    public TimeSpan InfiniteTime { get => infiniteTime;
        set
        {
            if ( TimeSpan.Equals( infiniteTime, value ) )
                return;

            infiniteTime = value;
            OnPropertyChanged( nameof( InfiniteTime ) );
        }
    }

    public TravelTimeState SlowTrafficState { get => slowTrafficState;
        set
        {
            if ( slowTrafficState == value )
                return;

            slowTrafficState = value;
            OnPropertyChanged( nameof( SlowTrafficState ) );
        }
    }
}

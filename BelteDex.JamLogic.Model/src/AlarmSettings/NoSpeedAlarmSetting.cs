/*
 * Holds the options for the no-speed alarm. The constructor fixes the alarm type, and the Options
 * setter raises a change notification only when the value actually differs.
 */
using ProtoBuf;
using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.Model.AlarmSettings;

[Serializable]
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class NoSpeedAlarmSetting : AlarmSetting
{
    private AlarmOptions options;

    public NoSpeedAlarmSetting() => Type = AlarmType.NoSpeed;

    public AlarmOptions Options { get => options;
        set
        {
            if ( options == value )
                return;

            options = value;
            OnPropertyChanged( nameof( Options ) );
        }
    }
}

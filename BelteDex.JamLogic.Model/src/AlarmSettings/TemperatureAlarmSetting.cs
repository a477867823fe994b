/*
 * Holds optional low and high temperature thresholds for the temperature alarm; each setter raises
 * a change notification only when the nullable value actually differs.
 */
using ProtoBuf;
using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.Model.AlarmSettings;

[Serializable]
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class TemperatureAlarmSetting : AlarmSetting
{
    public TemperatureAlarmSetting() => Type = AlarmType.Temperature;

    private double? thresholdLow;
    private double? thresholdHigh;

    public double? ThresholdLow { get => thresholdLow;
        set
        {
            // Nullable.Equals treats two nulls as equal and a null versus any number as different,
            // so clearing a set threshold notifies once.
            if ( Nullable.Equals( thresholdLow, value ) )
                return;

            thresholdLow = value;
            OnPropertyChanged( nameof( ThresholdLow ) );
        }
    }

    public double? ThresholdHigh { get => thresholdHigh;
        set
        {
            if ( Nullable.Equals( thresholdHigh, value ) )
                return;

            thresholdHigh = value;
            OnPropertyChanged( nameof( ThresholdHigh ) );
        }
    }
}

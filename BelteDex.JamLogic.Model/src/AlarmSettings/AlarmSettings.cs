/*
 * Concrete alarm setting types, each paired with one AlarmType value that its constructor assigns
 * to Type after the base constructor has run. Every class is a protobuf-net contract with implicit
 * public members. Most of them add nothing beyond that type tag. BearingChangedAlarmSetting also
 * carries a nullable Threshold whose setter raises a property-change notification only when the
 * value actually changes.
 */
using System;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.Utilities;
using ProtoBuf;

namespace BelteDex.JamLogic.Model.AlarmSettings;

[Serializable]
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
[Revision("Dyn4Jam", "0")]
public class BearingChangedAlarmSetting : AlarmSetting
{
    /// <summary>
    /// Backing store for Threshold; null is a legal value and is kept as is.
    /// </summary>
    private double? mThreshold;

    public BearingChangedAlarmSetting() : base()
    {
        // Set after base() so this value is what the instance holds once any constructor path
        // through this class finishes.
        Type = AlarmType.BearingChanged;
    }
    [Revision("For181", "1")]
    public double? Threshold
    {
        get => mThreshold;
        set
        {
            // Nullable.Equals treats two nulls as equal and otherwise compares the doubles, so
            // assigning 2.5 over 2.5, or null over null, returns here without an event, while null
            // to 0 does notify.
            if (Nullable.Equals(mThreshold, value))
                return;
            mThreshold = value;
            // Raised only after the field is stored, so handlers that read Threshold see the new
            // value.
            OnPropertyChanged(nameof(Threshold));
        }
    }

}

[Serializable]
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
[Revision("Dyn4Jam", "0")]
public class DeploymentStatusChangedAlarmSetting : AlarmSetting
{
    public DeploymentStatusChangedAlarmSetting() : base()
    {
        Type = AlarmType.DeploymentStatusChanged;
    }
}

[Serializable]
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
[Revision("Dyn4Jam", "0")]
public class DeviceOffAlarmSetting : AlarmSetting
{
    public DeviceOffAlarmSetting() : base()
    {
        Type = AlarmType.DeviceOff;
    }
}

[Serializable]
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
[Revision("Dyn4Jam", "0")]
public class DisplayChangedAlarmSetting : AlarmSetting
{
    public DisplayChangedAlarmSetting() : base()
    {
        Type = AlarmType.DisplayChanged;
    }
}

[Serializable]
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
[Revision("Dyn4Jam", "0")]
public class IncompleteRouteAlarmSetting : AlarmSetting
{
    public IncompleteRouteAlarmSetting() : base()
    {
        Type = AlarmType.IncompleteRoute;
    }
}

[Serializable]
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
[Revision("Dyn4Jam", "0")]
public class LampDefectAlarmSetting : AlarmSetting
{
    public LampDefectAlarmSetting() : base()
    {
        Type = AlarmType.LampDefect;
    }
}

/// <summary>
/// From here on the classes carry no Revision attribute, unlike the ones above.
/// </summary>
[Serializable]
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class CommunicationLossAlarmSetting : AlarmSetting
{
    public CommunicationLossAlarmSetting() : base()
    {
        Type = AlarmType.CommunicationLoss;
    }
}

[Serializable]
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class DefectivePixelAlarmSettings : AlarmSetting
{
    public DefectivePixelAlarmSettings() : base()
    {
        Type = AlarmType.DefectivePixel;
    }
}

[Serializable]
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class DashcamAlarmSetting : AlarmSetting
{
    public DashcamAlarmSetting() : base()
    {
        Type = AlarmType.DashcamVideo;
    }
}

[Serializable]
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class BatteryTrendAlarmSetting : AlarmSetting
{
    public BatteryTrendAlarmSetting() : base()
    {
        Type = AlarmType.BatteryTrend;
    }
}

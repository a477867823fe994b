/*
 * Holds the configured and live state of a photo radar camera as a protobuf-serializable model.
 * Each property setter writes its backing field and raises one matching Notification, but returns
 * early when the new value equals the old one, so listeners see only real changes. Every instance
 * field, private ones included, is picked up by implicit protobuf numbering, so adding or renaming
 * a field can change the wire tags.
 */
#region Usings

using System;

#endregion

namespace BelteDex.JamLogic.Model.Containers;

[Serializable]
[ProtoBuf.ProtoContract(ImplicitFields = ProtoBuf.ImplicitFields.AllFields)]
public sealed class PhotoRadarDevice : CameraDevice
{
    #region Fields

    /// <summary>
    /// Kept out of serialization because the value is fixed for the class and comes from this
    /// override.
    /// </summary>
    [ProtoBuf.ProtoIgnore]
    public override Constants.ContainerType Type => Constants.ContainerType.PhotoRadar;

    private string m_speedLogAddress = string.Empty;
    private string m_cellularIp = string.Empty;
    private double m_verticalTiltAngle;
    private SpeedUnit m_speedThreshold = new SpeedUnit();
    private SpeedUnit m_speedErrorMargin = new SpeedUnit();
    private SpeedUnit m_speed = new SpeedUnit();
    private int m_platesPerHour;
    private int m_violationsPerHour;
    /// <summary>
    /// Unlike the other two strings, this one starts as null. Assigning null again raises nothing,
    /// but assigning an empty string raises LastPlate.
    /// </summary>
    private string m_lastPlate;

    #endregion

    #region Properties

    public string SpeedLogAddress
    {
        get => m_speedLogAddress;
        set
        {
            // The comparison is ordinal and case-sensitive, so a change only in letter case, such
            // as "abc" to "ABC", still counts as a change and notifies.
            if (string.Equals(m_speedLogAddress, value, StringComparison.Ordinal))
            {
                return;
            }
            m_speedLogAddress = value;
            NotifyChanges(Notification.SpeedLogAddress);
        }
    }

    public string CellularIp
    {
        get => m_cellularIp;
        set
        {
            if (string.Equals(m_cellularIp, value, StringComparison.Ordinal))
            {
                return;
            }
            m_cellularIp = value;
            NotifyChanges(Notification.CellularIp);
        }
    }

    public double VerticalTiltAngle
    {
        get => m_verticalTiltAngle;
        set
        {
            // This is exact double equality, and NaN never equals itself, so assigning NaN while
            // the field already holds NaN notifies every time.
            if (m_verticalTiltAngle == value)
            {
                return;
            }
            m_verticalTiltAngle = value;
            NotifyChanges(Notification.VerticalTiltAngle);
        }
    }

    public SpeedUnit SpeedThreshold
    {
        get => m_speedThreshold;
        set
        {
            // Uses the == defined for SpeedUnit, and a value it reports as equal is dropped
            // without notification. SpeedErrorMargin and Speed follow the same pattern.
            if (m_speedThreshold == value)
            {
                return;
            }
            m_speedThreshold = value;
            NotifyChanges(Notification.SpeedThreshold);
        }
    }

    public SpeedUnit SpeedErrorMargin
    {
        get => m_speedErrorMargin;
        set
        {
            if (m_speedErrorMargin == value)
            {
                return;
            }
            m_speedErrorMargin = value;
            NotifyChanges(Notification.SpeedErrorMargin);
        }
    }

    public SpeedUnit Speed
    {
        get => m_speed;
        set
        {
            if (m_speed == value)
            {
                return;
            }
            m_speed = value;
            NotifyChanges(Notification.Speed);
        }
    }

    public int PlatesPerHour
    {
        get => m_platesPerHour;
        set
        {
            if (m_platesPerHour == value)
            {
                return;
            }
            m_platesPerHour = value;
            NotifyChanges(Notification.PlatesPerHour);
        }
    }

    public int ViolationsPerHour
    {
        get => m_violationsPerHour;
        set
        {
            if (m_violationsPerHour == value)
            {
                return;
            }
            m_violationsPerHour = value;
            NotifyChanges(Notification.ViolationsPerHour);
        }
    }

    public string LastPlate
    {
        get => m_lastPlate;
        set
        {
            if (string.Equals(m_lastPlate, value, StringComparison.Ordinal))
            {
                return;
            }
            m_lastPlate = value;
            NotifyChanges(Notification.LastPlate);
        } 
    }

    #endregion
}

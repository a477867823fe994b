/*
 * Serves as the abstract base for radar devices, holding measured speeds, per-class vehicle counts
 * and speed thresholds for normal, slow and stopped traffic. Each value sits behind a setter that
 * notifies only on a real change. Subtypes are registered for protobuf under tags 2011 and 2020,
 * which must not change or collide with field tags. The public static defaults come in km/h and
 * mph pairs, and the GetDefault helpers pick one of each pair from the current culture on every
 * call.
 */
#region Usings

using System;
using System.ComponentModel;
using System.Globalization;

#endregion

namespace BelteDex.JamLogic.Model.Containers;

[Serializable]
[ProtoBuf.ProtoContract(ImplicitFields = ProtoBuf.ImplicitFields.AllFields)]
[ProtoBuf.ProtoInclude(2011, typeof(RadarDataLoggerDevice))]
[ProtoBuf.ProtoInclude(2020, typeof(UsbRadarLoggerDevice))]
public abstract class RadarDevice : CommDevice, ISpeedDevice
{
    #region Fields

    /// <summary>
    /// These are mutable public statics shared by the whole process, so changing one alters what
    /// every later GetDefault call returns. The instance speed fields below do not read them and
    /// start as new SpeedUnit objects.
    /// </summary>
    public static int DefaultNormalSpeedKph = 60;
    public static int DefaultNormalSpeedMph = 45;
    public static int DefaultSlowSpeedKph = 60;
    public static int DefaultSlowSpeedMph = 45;
    public static int DefaultStoppedSpeedKph = 30;
    public static int DefaultStoppedSpeedMph = 20;
    public static int DefaultNormalVehicleCount = 0;
    public static int DefaultSlowVehicleCount = 0;
    public static int DefaultStoppedVehicleCount = 0;
    public static int DefaultSlowIn = 1;
    public static int DefaultSlowOut = 1;
    public static int DefaultVirtualRadarMinSpeed = 15;
    public static int DefaultVirtualRadarMaxSpeed = 100;

    private SpeedUnit _speed = new SpeedUnit();
    private SpeedUnit _speed85 = new SpeedUnit();
    /// <summary>
    /// Null means no count has been set. Nullable.Equals treats null and 0 as different, so going
    /// from null to 0 raises VehicleCount.
    /// </summary>
    private ushort? _vehicleCount;

    public SpeedUnit Speed
    {
        get => _speed;
        set
        {
            // Compared with the == defined for SpeedUnit, so a value it reports as equal raises no
            // Speed notification. Every SpeedUnit property in this class follows the same rule.
            if (_speed == value) 
                return;
            _speed = value;
            NotifyChanges(Notification.Speed);
        }
    }

    [Browsable(false)]
    public SpeedUnit Speed85
    {
        get => _speed85;
        set
        {
            if (_speed85 == value) return;
            _speed85 = value;
            NotifyChanges(Notification.Speed85);
        }
    }

    [Browsable(false)]
    public ushort? VehicleCount
    {
        get => _vehicleCount;
        set
        {
            if (Nullable.Equals(_vehicleCount, value)) return;
            _vehicleCount = value;
            NotifyChanges(Notification.VehicleCount);
        }
    }

    private SpeedUnit _virtualRadarMaxSpeed = new SpeedUnit();
    private SpeedUnit _virtualRadarMinSpeed = new SpeedUnit();

    [Browsable(false)]
    public SpeedUnit VirtualRadarMaxSpeed
    {
        get => _virtualRadarMaxSpeed;
        set
        {
            if(_virtualRadarMaxSpeed == value) return;
            _virtualRadarMaxSpeed = value;
            NotifyChanges(Notification.VirtualRadarMaxSpeed);
        }
    }

    [Browsable(false)]
    public SpeedUnit VirtualRadarMinSpeed
    {
        get => _virtualRadarMinSpeed;
        set
        {
            if (_virtualRadarMinSpeed == value) return;
            _virtualRadarMinSpeed = value;
            NotifyChanges(Notification.VirtualRadarMinSpeed);
        }
    }

    /// <summary>
    /// Starts as null like the other nullable counts and thresholds. Setting null again is ignored
    /// because Nullable.Equals counts two nulls as equal.
    /// </summary>
    private int? _normalVehicleCount;

    [Browsable(false)]
    public int? NormalVehicleCount
    {
        get => _normalVehicleCount;
        set
        {
            if (Nullable.Equals(_normalVehicleCount, value))
                return;
            _normalVehicleCount = value;
            NotifyChanges(Notification.NormalVehicleCount);
        }
    }

    private int? _slowVehicleCount;

    [Browsable(false)]
    public int? SlowVehicleCount
    {
        get => _slowVehicleCount;
        set
        {
            if (Nullable.Equals(_slowVehicleCount, value))
                return;
            _slowVehicleCount = value;
            NotifyChanges(Notification.SlowVehicleCount);
        }
    }

    private int? _stoppedVehicleCount;

    [Browsable(false)]
    public int? StoppedVehicleCount
    {
        get => _stoppedVehicleCount;
        set
        {
            if (Nullable.Equals(_stoppedVehicleCount, value))
                return;
            _stoppedVehicleCount = value;
            NotifyChanges(Notification.StoppedVehicleCount);
        }
    }


    private SpeedUnit _normalSpeed = new SpeedUnit();
    private SpeedUnit _slowSpeed = new SpeedUnit();
    private SpeedUnit _stoppedSpeed = new SpeedUnit();

    public SpeedUnit NormalSpeed
    {
        get => _normalSpeed;
        set
        {
            if (_normalSpeed == value)
                return;
            _normalSpeed = value;
            NotifyChanges(Notification.NormalSpeed);
        }
    }

    public SpeedUnit SlowSpeed
    {
        get => _slowSpeed;
        set
        {
            if (_slowSpeed == value)
                return;
            _slowSpeed = value;
            NotifyChanges(Notification.SlowSpeed);
        }
    }

    public SpeedUnit StoppedSpeed
    {
        get => _stoppedSpeed;
        set
        {
            if (_stoppedSpeed == value)
                return;
            _stoppedSpeed = value;
            NotifyChanges(Notification.StoppedSpeed);
        }
    }

    private int? _slowIn;

    [Browsable(false)]
    public int? SlowIn
    {
        get => _slowIn;
        set
        {
            if (Nullable.Equals(_slowIn, value))
                return;
            _slowIn = value;
            NotifyChanges(Notification.SlowIn);
        }
    }

    private int? _slowOut;

    [Browsable(false)]
    public int? SlowOut
    {
        get => _slowOut;
        set
        {
            if (Nullable.Equals(_slowOut, value))
                return;
            _slowOut = value;
            NotifyChanges(Notification.SlowOut);
        }
    }

    /// <summary>
    /// Null keeps "not known" apart from false, so setting false on a fresh device still notifies.
    /// </summary>
    private bool? _hasBeltedexFirmware;
   
    [Browsable(false)]
    public bool? HasBeltedexFirmware
    {
        get => _hasBeltedexFirmware;
        set
        {
            if (Nullable.Equals(_hasBeltedexFirmware, value)) 
                return;
            _hasBeltedexFirmware = value;
            NotifyChanges(Notification.HasBeltedexFirmware);
        }
    }

    #endregion

    #region Constructors

    protected RadarDevice()
    {
        
    }

    /// <summary>
    /// Hands the source straight to the CommDevice constructor, and this class adds no copying of
    /// its own radar fields.
    /// </summary>
    protected RadarDevice(CommDevice source)
        : base(source)
    {
    }

    #endregion

    #region Methods

    /// <summary>
    /// Picks mph or km/h from the current culture, by the rule of DistanceUnit: for the neutral
    /// culture "en" it gives 45 mph; for "de-DE" it gives 60 km/h; for "en-GB" it gives 45 even
    /// though the region reports metric. The result follows any runtime change to CurrentCulture.
    /// </summary>
    public static int GetDefaultNormalSpeed()
    {
        return DistanceUnit.UsesImperialUnits(CultureInfo.CurrentCulture) ? DefaultNormalSpeedMph : DefaultNormalSpeedKph;
    }

    /// <summary>
    /// Same selection rule as GetDefaultNormalSpeed.
    /// </summary>
    public static int GetDefaultSlowSpeed()
    {
        // With the statics at their initial values, the normal and slow defaults both give 45 or
        // 60, so they differ only if a caller edits the statics.
        return DistanceUnit.UsesImperialUnits(CultureInfo.CurrentCulture) ? DefaultSlowSpeedMph : DefaultSlowSpeedKph;
    }

    /// <summary>
    /// Worked example: when UsesImperialUnits returns true for the current culture, this gives
    /// DefaultStoppedSpeedMph, which is 20 with the initial values; otherwise it gives
    /// DefaultStoppedSpeedKph, which is 30.
    /// </summary>
    public static int GetDefaultStoppedSpeed()
    {
        return DistanceUnit.UsesImperialUnits(CultureInfo.CurrentCulture) ? DefaultStoppedSpeedMph : DefaultStoppedSpeedKph;
    }

    #endregion
}

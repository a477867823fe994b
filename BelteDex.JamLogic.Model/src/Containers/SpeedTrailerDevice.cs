/*
 * Holds the configuration and latest vehicle readings of a speed trailer as a change-notifying,
 * serializable container derived from VmsDevice. Each property wraps a private field. Its setter
 * compares the incoming value with the stored one and returns early when they match; otherwise it
 * stores the value and calls NotifyPropertyChanged with the matching propertyIndex entry, so
 * listeners only hear about real changes. Protobuf-net picks up the public properties implicitly
 * through the class attribute, while Type is left out because it is a fixed value. Fields and
 * properties are grouped into current setup values and vehicle data.
 */
using System;
using System.ComponentModel;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.VIP16.Constants;
using BelteDex.JamLogic.Model.VIP16.SpeedTrailer;
using ProtoBuf;

namespace BelteDex.JamLogic.Model.Containers
{
    /// <summary>
    /// A Speed trailer device. This class contains various information,
    /// regarding the devices configuration.
    /// </summary>
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class SpeedTrailerDevice : VmsDevice, IUsbRadarLoggerDevice, ISpeedDevice
    {
        #region _currentSetup

        /// <summary>
        /// Kept as a string rather than a parsed date, so its setter compares it ordinally and
        /// stores any text given, including null.
        /// </summary>
        [Browsable(false)]
        private string _lastLocalAtivationDate;

        private SpeedTrailerMode _trailerMode;
        private string _subAddress;
        /// <summary>
        /// Has no initializer, so it starts at SpeedUnit's default value, unlike the virtual radar
        /// limits and the vehicle speeds, which each begin as a new SpeedUnit instance.
        /// </summary>
        private SpeedUnit _speed85;

        [Browsable(false)]
        private SpeedUnit _virtualRadarMaxSpeed = new SpeedUnit();

        [Browsable(false)]
        private SpeedUnit _virtualRadarMinSpeed = new SpeedUnit();

        /// <summary>
        /// Null means no count has been set; as a ushort the count tops out at 65535, while the
        /// per-band counts further down are int?.
        /// </summary>
        [Browsable(false)]
        private ushort? _vehicleCount;

        #endregion _currentSetup

        #region _vehicleData

        private SpeedUnit _speed =
            new SpeedUnit(); // The speed of the vehicle detected (only set on the device, used to check against SpeedDisplayData entries)
        /// <summary>
        /// Band speed thresholds start as fresh SpeedUnit instances, so reading them before any
        /// assignment does not yield null.
        /// </summary>
        private SpeedUnit _normalSpeed = new SpeedUnit();
        private SpeedUnit _slowSpeed = new SpeedUnit();
        private SpeedUnit _stoppedSpeed = new SpeedUnit();

        /// <summary>
        /// Null stands for no data rather than zero; the lifted comparison in each setter treats
        /// null to null as unchanged but null to 0 as a change.
        /// </summary>
        [Browsable(false)]
        private int? _normalVehicleCount;

        [Browsable(false)]
        private int? _slowVehicleCount;

        [Browsable (false)] 
        private int? _stoppedVehicleCount;

        [Browsable(false)]
        private int? _slowIn;

        [Browsable(false)]
        private int? _slowOut;

        /// <summary>
        /// Declared without an access modifier, so C# makes the field private; null means no
        /// accessory options have been set.
        /// </summary>
        [Browsable (false)] 
        AccessoriesBitfield? _accessoriesOption;

        #endregion _vehicleData

        /// <summary>
        /// Creates an instance of the <see cref="SpeedTrailerDevice"/> class.
        /// </summary>
        public SpeedTrailerDevice() { }

        /// <summary>
        /// Container type.
        /// </summary>
        [ProtoIgnore]
        public override ContainerType Type
        {
            // Every instance returns the same value; the property is read-only and marked
            // ProtoIgnore, so it is never written to the protobuf stream.
            get { return ContainerType.SpeedTrailer; }
        }

        #region _currentSetup

        /// <summary>
        /// Date that Setup was last set locally.
        /// </summary>
        [Browsable(false)]
        public string LastLocalAtivationDate
        {
            get => _lastLocalAtivationDate;
            set
            {
                // Ordinal comparison: a value differing only in letter case counts as a change and
                // raises the notification, and two nulls compare equal and do nothing.
                if (string.Equals(_lastLocalAtivationDate, value, StringComparison.Ordinal)) return;
                _lastLocalAtivationDate = value;
                NotifyPropertyChanged(propertyIndex.LastLocalAtivationDate);
            }
        }
        
        /// <summary> Mode of operation</summary>
        public SpeedTrailerMode TrailerMode
        {
            get { return _trailerMode; }
            set
            {
                if (_trailerMode == value) return;
                _trailerMode = value;
                NotifyPropertyChanged(propertyIndex.TrailerMode);
            }
        }

        /// <summary>
        /// RIU-vip only:This trailer's address.
        /// </summary>
        /// <remarks>
        /// Only used if <see cref="Device.SmartFlag"/> is <c>true</c>.
        /// </remarks>
        public string SubAddress
        {
            get => _subAddress;
            set
            {
                if (string.Equals(_subAddress, value, StringComparison.Ordinal)) return;
                _subAddress = value;
                NotifyPropertyChanged(propertyIndex.SubAddress);
            }
        }

        /// <summary> Set the approach speed limit for 85th mode</summary>
        public SpeedUnit Speed85
        {
            get { return _speed85; }
            set
            {
                // What counts as unchanged here depends on SpeedUnit's == operator; if it is not
                // overloaded, assigning a different instance with the same reading still stores it
                // and notifies.
                if (_speed85 == value) return;
                _speed85 = value;
                NotifyPropertyChanged(propertyIndex.Speed85);
            }
        }

        public SpeedUnit VirtualRadarMaxSpeed
        {
            get { return _virtualRadarMaxSpeed; }
            set
            {
                if (_virtualRadarMaxSpeed == value) return;
                _virtualRadarMaxSpeed = value;
                NotifyPropertyChanged(propertyIndex.VirtualRadarMaxSpeed);
            }
        }

        public SpeedUnit VirtualRadarMinSpeed
        {
            get { return _virtualRadarMinSpeed; }
            set
            {
                if (_virtualRadarMinSpeed == value) return;
                _virtualRadarMinSpeed = value;
                NotifyPropertyChanged(propertyIndex.VirtualRadarMinSpeed);
            }
        }

        [Browsable (false)]
        public ushort? VehicleCount
        {
            get => _vehicleCount;
            set
            {
                // Lifted comparison on ushort?: setting null when already null returns early,
                // while going from 12 to null stores null and raises VehicleCount.
                if (_vehicleCount == value) return;
                _vehicleCount = value;
                NotifyPropertyChanged(propertyIndex.VehicleCount);
            }
        }

        #endregion _currentSetup

        #region _vehicleData

        public SpeedUnit Speed
        {
            get { return _speed; }
            set
            {
                if (_speed == value) return;
                _speed = value;
                NotifyPropertyChanged(propertyIndex.Speed);
            }
        }

        public SpeedUnit NormalSpeed
        {
            get { return _normalSpeed; }
            set
            {
                if (_normalSpeed == value) return;
                _normalSpeed = value;
                NotifyPropertyChanged(propertyIndex.NormalSpeed);
            }
        }

        public SpeedUnit SlowSpeed
        {
            get { return _slowSpeed; }
            set
            {
                if (_slowSpeed == value) return;
                _slowSpeed = value;
                NotifyPropertyChanged(propertyIndex.SlowSpeed);
            }
        }

        public SpeedUnit StoppedSpeed
        {
            get { return _stoppedSpeed; }
            set
            {
                if (_stoppedSpeed == value) return;
                _stoppedSpeed = value;
                NotifyPropertyChanged(propertyIndex.StoppedSpeed);
            }
        }

        /// <summary> Counts of vehicles (above 85th percentile manual limit)</summary>
        [Browsable(false)]
        public int? NormalVehicleCount
        {
            get { return _normalVehicleCount; }
            set
            {
                // Same nullable guard as the other counts: setting 5 over 5 does nothing, setting
                // 6 over 5 or null over 5 stores and notifies.
                if (_normalVehicleCount == value) return;
                _normalVehicleCount = value;
                NotifyPropertyChanged(propertyIndex.NormalVehicleCount);
            }
        }

        /// <summary> Counts of vehicles (between Speed 85 and Set Speed)</summary>
        [Browsable(false)]
        public int? SlowVehicleCount
        {
            get { return _slowVehicleCount; }
            set
            {
                if (_slowVehicleCount == value) return;
                _slowVehicleCount = value;
                NotifyPropertyChanged(propertyIndex.SlowVehicleCount);
            }
        }

        [Browsable (false)]
        public int? StoppedVehicleCount
        {
            get { return _stoppedVehicleCount; }
            set
            {
                if (_stoppedVehicleCount == value) return;
                _stoppedVehicleCount = value;
                NotifyPropertyChanged(propertyIndex.StoppedVehicleCount);
            }
        }

        /// <summary> VIP-64
        /// Note: VIP-64 does not have Stop Vehicle Data
        /// </summary>
        [Browsable(false)]
        public int? SlowIn
        {
            get { return _slowIn; }
            set
            {
                if (_slowIn == value) return;
                _slowIn = value;
                NotifyPropertyChanged(propertyIndex.SlowIn);
            }
        }

        [Browsable(false)]
        public int? SlowOut
        {
            get { return _slowOut; }
            set
            {
                if (_slowOut == value) return;
                _slowOut = value;
                NotifyPropertyChanged(propertyIndex.SlowOut);
            }
        }

        public AccessoriesBitfield? Options
        {
            get => _accessoriesOption;
            set
            {
                // Lifted comparison on the nullable value: the same option value returns early,
                // and any different value, or a switch between null and a value, raises Options.
                if(value == _accessoriesOption) return;
                _accessoriesOption = value;
                NotifyPropertyChanged(propertyIndex.Options);
            }
        }
        
        #endregion _vehicleData
    }
}

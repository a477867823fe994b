/*
 * Keeps folder-level settings and aggregated traffic readings as a change-notifying, serializable
 * container derived from Folder. It covers alarm switches with their mailing list numbers, band
 * speed thresholds, per-band vehicle counts and occupancies, lane filter values, a default message
 * number and billing data. Each setter compares the new value with the stored one and, only on a
 * difference, stores it and calls NotifyPropertyChanged with the matching propertyIndex entry.
 * SerializedData exposes the whole object as indented JSON and can refill the same instance from
 * JSON, so callers can round-trip the state as text without creating a new object.
 */
using System;
using System.ComponentModel;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.VIP16.Constants;
using BelteDex.JamLogic.Model.VIP16.SpeedTrailer;
using Newtonsoft.Json;
using BelteDex.Utilities;
using ProtoBuf;
using System.ComponentModel.Design.Serialization;

namespace BelteDex.JamLogic.Model.Containers
{
    /// <summary>
    /// Protobuf-net serializes the public properties implicitly; Type and SerializedData opt out
    /// with ProtoIgnore, so the JSON text is not duplicated in the binary form.
    /// </summary>
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class SwzFolder : Folder
    {
        private bool _uniformizeDeviceParameters;
        private bool _applyCommLossAlarm;
        /// <summary>
        /// Mailing list numbers are plain ints starting at 0, so unlike the nullable readings below
        /// they cannot express that no value was set.
        /// </summary>
        private int _commLossAlarmMailingList = 0;
        private bool _applyVoltageAlarm;
        private int _voltageAlarmMailingList = 0;
        private bool _applyNoSpeedAlarm;
        private int _noSpeedAlarmMailingList = 0;

        private SpeedUnit _normalSpeed = new SpeedUnit();
        private SpeedUnit _slowSpeed = new SpeedUnit();
        private SpeedUnit _stoppedSpeed = new SpeedUnit();

        /// <summary>
        /// Null means no reading; nullable int comparison treats two nulls as equal and null
        /// against 0 as different.
        /// </summary>
        private int? _normalVehicleCount;
        private int? _slowVehicleCount;
        private int? _stoppedVehicleCount;
        private int? _slowIn;
        private int? _slowOut;
        /// <summary>
        /// Occupancy readings per band, null when no reading has been set.
        /// </summary>
        private float? _normalOccupancy;
        private float? _slowOccupancy;
        private float? _stoppedOccupancy;
        private int? _laneFilterCount;
        private int? _laneFilterMinute;
        private int? _defaultMessage;
        private SwzBilllingInfo _billingInfo;

        /// <summary>
        /// Creates an instance of the <see cref="SwzFolder"/> class.
        /// </summary>
        public SwzFolder() { }

        /// <summary>
        /// Container type.
        /// </summary>
        [ProtoIgnore]
        public override ContainerType Type
        {
            get { return ContainerType.SwzFolder; }
        }

        public bool UniformizeDeviceParameters
        {
            get => _uniformizeDeviceParameters;
            set
            {
                if (_uniformizeDeviceParameters == value) return;
                _uniformizeDeviceParameters = value;
                NotifyPropertyChanged(propertyIndex.UniformizeDeviceParameters);
            }
        }

        public bool ApplyCommLossAlarm
        {
            get => _applyCommLossAlarm;
            set
            {
                // The switch and its mailing list number are stored and notified independently;
                // turning the alarm off leaves CommLossAlarmMailingList unchanged.
                if (_applyCommLossAlarm == value) return;
                _applyCommLossAlarm = value;
                NotifyPropertyChanged(propertyIndex.ApplyCommLossAlarm);
            }
        }
        
        public int CommLossAlarmMailingList
        {
            get => _commLossAlarmMailingList;
            set
            {
                if (_commLossAlarmMailingList == value) return;
                _commLossAlarmMailingList = value;
                NotifyPropertyChanged(propertyIndex.CommLossAlarmMailingList);
            }
        }

        public bool ApplyVoltageAlarm
        {
            get => _applyVoltageAlarm;
            set
            {
                if (_applyVoltageAlarm == value) return;
                _applyVoltageAlarm = value;
                NotifyPropertyChanged(propertyIndex.ApplyVoltageAlarm);
            }
        }

        public int VoltageAlarmMailingList
        {
            get => _voltageAlarmMailingList;
            set
            {
                if (_voltageAlarmMailingList == value) return;
                _voltageAlarmMailingList = value;
                NotifyPropertyChanged(propertyIndex.VoltageAlarmMailingList);
            }
        }

        public bool ApplyNoSpeedAlarm
        {
            get => _applyNoSpeedAlarm;
            set
            {
                if (_applyNoSpeedAlarm == value) return;
                _applyNoSpeedAlarm = value;
                NotifyPropertyChanged(propertyIndex.ApplyNoSpeedAlarm);
            }
        }

        public int NoSpeedAlarmMailingList
        {
            get => _noSpeedAlarmMailingList;
            set
            {
                if (_noSpeedAlarmMailingList == value) return;
                _noSpeedAlarmMailingList = value;
                NotifyPropertyChanged(propertyIndex.NoSpeedAlarmMailingList);
            }
        }

        public SpeedUnit NormalSpeed
        {
            get { return _normalSpeed; }
            set
            {
                // As in the other speed setters, SpeedUnit's == operator decides what counts as
                // unchanged, so a replaced instance may notify even with the same reading.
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

        public int? NormalVehicleCount
        {
            get { return _normalVehicleCount; }
            set
            {
                if (_normalVehicleCount == value) return;
                _normalVehicleCount = value;
                NotifyPropertyChanged(propertyIndex.NormalVehicleCount);
            }
        }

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

        public float? NormalOccupancy
        {
            get { return _normalOccupancy; }
            set
            {
                // Nullable.Equals compares the values with float.Equals, so a stored NaN matches
                // an incoming NaN and the setter returns early, where == would report a change on
                // every assignment; two nulls are equal and null against 0.0 is a change.
                if (Nullable.Equals(_normalOccupancy, value)) return;
                _normalOccupancy = value;
                NotifyPropertyChanged(propertyIndex.NormalOccupancy);
            }
        }

        public float? SlowOccupancy
        {
            get { return _slowOccupancy; }
            set
            {
                if (Nullable.Equals(_slowOccupancy, value)) return;
                _slowOccupancy = value;
                NotifyPropertyChanged(propertyIndex.SlowOccupancy);
            }
        }

        public float? StoppedOccupancy
        {
            get { return _stoppedOccupancy; }
            set
            {
                if (Nullable.Equals(_stoppedOccupancy, value)) return;
                _stoppedOccupancy = value;
                NotifyPropertyChanged(propertyIndex.StoppedOccupancy);
            }
        }

        public int? LaneFilterCount
        {
            get { return _laneFilterCount; }
            set
            {
                if (_laneFilterCount == value) return;
                _laneFilterCount = value;
                NotifyPropertyChanged(propertyIndex.LaneFilterCount);
            }
        }

        public int? LaneFilterMinute
        {
            get { return _laneFilterMinute; }
            set
            {
                if (_laneFilterMinute == value) return;
                _laneFilterMinute = value;
                NotifyPropertyChanged(propertyIndex.LaneFilterMinute);
            }
        }

        public int? DefaultMessage
        {
            get { return _defaultMessage; }
            set
            {
                if (_defaultMessage == value) return;
                _defaultMessage = value;
                NotifyPropertyChanged(propertyIndex.DefaultMessage);
            }
        }

        public SwzBilllingInfo Billing
        {
            get { return _billingInfo; }
            set
            {
                // Static object.Equals returns early for the same reference or two nulls, treats a
                // null on one side as a change, and otherwise lets SwzBilllingInfo's own Equals
                // decide.
                if (Equals(_billingInfo, value)) return;
                _billingInfo = value;
                NotifyPropertyChanged(propertyIndex.Billing);
            }
        }
        
        /// <summary>
        /// JsonIgnore keeps this property out of its own output; without it the getter would
        /// serialize this object, reach SerializedData again and recurse.
        /// </summary>
        [JsonIgnore]
        [ProtoIgnore]
        public string SerializedData
        {
            get
            {
                // Rebuilt on each read from the current property values with
                // EverythingButBaseJsonConverter, so the text follows the latest state and nothing
                // is cached.
                return JsonConvert.SerializeObject(this, Formatting.Indented,
                    new EverythingButBaseJsonConverter());
            }
            set
            {
                // Serializes the current state and compares it ordinally with the incoming text:
                // identical JSON, including the same indentation, is a no-op, while the same data
                // with other formatting still goes on to populate.
                if (string.Equals(SerializedData, value, StringComparison.Ordinal)) return;
                // PopulateObject fills this instance through its public setters, so each property
                // whose value differs raises its own notification before SerializedData is
                // announced; Replace makes nested values such as the SpeedUnit thresholds and
                // Billing be swapped for new objects built from the JSON instead of being filled
                // in place.
                JsonConvert.PopulateObject(value, this, new JsonSerializerSettings()
                    {ObjectCreationHandling = ObjectCreationHandling.Replace});
                NotifyPropertyChanged(propertyIndex.SerializedData);
            }
        }
        
    }
}

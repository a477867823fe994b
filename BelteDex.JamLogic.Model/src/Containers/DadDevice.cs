/*
 * Device model for a Dad unit that adds display, driveway, radio and pairing settings to the
 * CommDevice base, with each setter raising a property-changed notification only on an actual
 * change. Alias, ErrorMode and RadioChannel are also mirrored into SerializedData, a JSON view
 * that can be read or written as a whole. Writing it routes the values back through their own
 * setters, so listeners see the per-property notifications plus one for SerializedData. Protobuf
 * carries the individual public properties rather than that JSON string.
 */
using System;
using Newtonsoft.Json;
using ProtoBuf;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.TLD;

namespace BelteDex.JamLogic.Model.Containers
{
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class DadDevice : CommDevice
    {
        private string _alias;
        private DadDisplayMode _displayMode;
        private DadDrivewaySide _drivewaySide;
        private TldLightState _errorMode;
        private byte _radioChannel;
        private string _pairedUnitSerialNumber;
        private byte _rssi;

        public DadDevice() { }

        public DadDevice(DadDevice device) : base(device) { }

        [ProtoIgnore]
        public override ContainerType Type
        {
            get { return ContainerType.Dad; }
        }

        public string Alias
        {
            get { return _alias; }
            set
            {
                if (string.Equals(_alias, value, StringComparison.Ordinal))
                    return;
                _alias = value;
                // Alias is one of the three values inside the SerializedData JSON, so changing it
                // also changes that string; ErrorMode and RadioChannel notify the same way.
                OnPropertyChanged(PropertyNames.SerializedData);
                OnPropertyChanged(PropertyNames.Alias);
            }
        }

        public DadDisplayMode DisplayMode
        {
            get { return _displayMode; }
            set
            {
                if (_displayMode == value)
                    return;
                _displayMode = value;
                OnPropertyChanged(PropertyNames.DisplayMode);
            }
        }

        public DadDrivewaySide DrivewaySide
        {
            get { return _drivewaySide; }
            set
            {
                if (_drivewaySide == value)
                    return;
                _drivewaySide = value;
                OnPropertyChanged(PropertyNames.DrivewaySide);
            }
        }

        public TldLightState ErrorMode
        {
            get { return _errorMode; }
            set
            {
                if (_errorMode == value)
                    return;
                _errorMode = value;
                OnPropertyChanged(PropertyNames.SerializedData);
                OnPropertyChanged(PropertyNames.ErrorMode);
            }
        }

        public byte RadioChannel
        {
            get { return _radioChannel; }
            set
            {
                if (_radioChannel == value)
                    return;
                _radioChannel = value;
                OnPropertyChanged(PropertyNames.SerializedData);
                OnPropertyChanged(PropertyNames.RadioChannel);
            }
        }

        public string PairedUnitSerialNumber
        {
            get { return _pairedUnitSerialNumber; }
            set
            {
                if (string.Equals(_pairedUnitSerialNumber, value, StringComparison.Ordinal))
                    return;
                _pairedUnitSerialNumber = value;
                OnPropertyChanged(PropertyNames.PairedUnitSerialNumber);
            }
        }

        public byte RSSI
        {
            get { return _rssi; }
            set
            {
                if (_rssi == value)
                    return;
                _rssi = value;
                OnPropertyChanged(PropertyNames.RSSI);
            }
        }

        [ProtoIgnore]
        [JsonIgnore]
        [System.ComponentModel.Browsable(false)]
        public string SerializedData
        {
            get
            {
                // Built fresh on each read from the three current values, so it is never null and
                // reflects the latest state, which lets the setter recognise an assignment of
                // unchanged text.
                return JsonConvert.SerializeObject(new { Alias, ErrorMode, RadioChannel }, Formatting.Indented);
            }
            set
            {
                // Assigning the text the getter already produces does nothing; a null value never
                // matches, because the getter returns a string, so null skips population but still
                // raises the notification.
                if (string.Equals(SerializedData, value, StringComparison.Ordinal))
                    return;
                if (value != null)
                {
                    var settings = new JsonSerializerSettings { ObjectCreationHandling = ObjectCreationHandling.Replace };
                    // Only properties named in the JSON are written, through their normal setters;
                    // for example {"RadioChannel": 5} changes just RadioChannel and leaves Alias
                    // and ErrorMode as they were. SerializedData itself is JsonIgnore, so it is
                    // not populated again from inside this call.
                    JsonConvert.PopulateObject(value, this, settings);
                }
                OnPropertyChanged(PropertyNames.SerializedData);
            }
        }
    }
}

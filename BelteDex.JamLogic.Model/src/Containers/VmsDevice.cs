/*
 * Models a VMS device as a CommDevice extended with sensor collections, message state, activation
 * details and illumination values, serializable by protobuf-net and Json.NET. Each stored property
 * keeps a private backing field and writes through the inherited SetProperty with its own
 * ModelProperty key, so every change passes through the base class. Computed members such as Type,
 * VmsTemplate and IsSpeedWizard are excluded from protobuf. GetOneRelations extends the base list
 * of one-to-one entity pairs with this device's MultiParameters and MessageOverride.
 */
using System;
using System.Collections.Generic;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.NTCIPEntry;
using BelteDex.JamLogic.Model.Templates;


namespace BelteDex.JamLogic.Model.Containers
{
    #region Usings

    using System;
    using System.ComponentModel;
    using Constants;
    using JamLogic.Model;
    using Newtonsoft.Json;
    using NTCIPEntry;
    using ProtoBuf;
    using Templates;

    #endregion

    /// <summary>
    /// ImplicitFields.AllPublic makes protobuf-net number every public field and property itself,
    /// in name order. Adding, renaming or removing a public member can therefore change the numbers
    /// of others, and stored or exchanged data is read by those numbers. ProtoInclude tag 2018
    /// marks SpeedTrailerDevice as a subtype and must not clash with member numbers.
    /// </summary>
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    [ProtoInclude(2018, typeof(SpeedTrailerDevice))]
    public class VmsDevice : CommDevice
    {
        #region fields
        /// <summary>
        /// The sensor collections start as empty lists, so reading them before any assignment gives
        /// an empty sequence rather than null; a later assignment can still store null.
        /// </summary>
        private IEnumerable<FanEntry> _fans = new List<FanEntry>();
        /// <summary>
        /// gets/sets fans
        /// </summary>
        [Browsable(false)]
        public IEnumerable<FanEntry> Fans
        {
            get => _fans;
            set => SetProperty(ref _fans, value, ModelProperty.Fans);
        }

        private IEnumerable<HumiditySensorEntry> _humiditySensors = new List<HumiditySensorEntry>();
        /// <summary>
        /// gets/sets humiditySensors
        /// </summary>
        [Browsable(false)]
        public IEnumerable<HumiditySensorEntry> HumiditySensors
        {
            get => _humiditySensors;
            set => SetProperty(ref _humiditySensors, value, ModelProperty.HumiditySensors);
        }


        private IEnumerable<LightSensorEntry> _lightSensors = new List<LightSensorEntry>();
        /// <summary>
        /// gets/sets lightSensors
        /// </summary>
        [Browsable(false)]
        public IEnumerable<LightSensorEntry> LightSensors
        {
            get => _lightSensors;
            set => SetProperty(ref _lightSensors, value, ModelProperty.LightSensors);
        }


        private IEnumerable<PixelFailureEntry> _pixelFailures = new List<PixelFailureEntry>();
        /// <summary>
        /// gets/sets pixelFailures
        /// </summary>
        [Browsable(false)]
        public IEnumerable<PixelFailureEntry> PixelFailures
        {
            get => _pixelFailures;
            set => SetProperty(ref _pixelFailures, value, ModelProperty.PixelFailures);
        }


        private IEnumerable<PowerEntry> _powerSensors = new List<PowerEntry>();
        /// <summary>
        /// gets/sets powerSensors
        /// </summary>
        [Browsable(false)]
        public IEnumerable<PowerEntry> PowerSensors
        {
            get => _powerSensors;
            set => SetProperty(ref _powerSensors, value, ModelProperty.PowerSensors);
        }


        private IEnumerable<TemperatureSensorEntry> _temperatureSensors = new List<TemperatureSensorEntry>();
        /// <summary>
        /// gets/sets temperatureSensors
        /// </summary>
        [Browsable(false)]
        public IEnumerable<TemperatureSensorEntry> TemperatureSensors
        {
            get => _temperatureSensors;
            set => SetProperty(ref _temperatureSensors, value, ModelProperty.TemperatureSensors);
        }


        /// <summary>
        /// Message starts as a new instance, while MultiParameters and MessageOverride below start
        /// null. Code using these properties or GetOneRelations must allow null on either side.
        /// </summary>
        private Message _message = new Message();

        public Message Message
        {
            get => _message;
            set => SetProperty(ref _message, value, ModelProperty.Message);
        }

        private MultiParameters _multiParameters;

        [Browsable(false)]
        public MultiParameters MultiParameters
        {
            get => _multiParameters;
            set => SetProperty(ref _multiParameters, value, ModelProperty.MultiParameters);
        }

        private Override _messageOverride;

        public Override MessageOverride
        {
            get => _messageOverride;
            set => SetProperty(ref _messageOverride, value, ModelProperty.MessageOverride);
        }

        private System.DateTime _activationDate;

        public System.DateTime ActivationDate
        {
            get => _activationDate;
            set => SetProperty(ref _activationDate, value, ModelProperty.ActivationDate);
        }

        private string _activationDetail;

        public string ActivationDetail
        {
            get => _activationDetail;
            set => SetProperty(ref _activationDetail, value, ModelProperty.ActivationDetail);
        }

        private ActivationType _activationType;

        public ActivationType ActivationType
        {
            get => _activationType;
            set => SetProperty(ref _activationType, value, ModelProperty.ActivationType);
        }

        private DmsIllumControl _illuminationMode;

        public DmsIllumControl IlluminationMode
        {
            get => _illuminationMode;
            set => SetProperty(ref _illuminationMode, value, ModelProperty.IlluminationMode);
        }

        /// <summary>
        /// The illumination values are nullable floats, so null stays distinct from 0.
        /// </summary>
        private System.Nullable<float> _illuminationOutput;

        public System.Nullable<float> IlluminationOutput
        {
            get => _illuminationOutput;
            set => SetProperty(ref _illuminationOutput, value, ModelProperty.IlluminationOutput);
        }

        private System.Nullable<float> _illuminationPhotocell;

        public System.Nullable<float> IlluminationPhotocell
        {
            get => _illuminationPhotocell;
            set => SetProperty(ref _illuminationPhotocell, value, ModelProperty.IlluminationPhotocell);
        }

        /// <summary>
        /// DefaultMessage is a nullable int, so null stays distinct from 0.
        /// </summary>
        private System.Nullable<int> _defaultMessage;

        public System.Nullable<int> DefaultMessage
        {
            get => _defaultMessage;
            set => SetProperty(ref _defaultMessage, value, ModelProperty.DefaultMessage);
        }

        #endregion
        public VmsDevice() {}


        /// <summary>
        /// Type is fixed per class and ignored by protobuf-net, so it is never read from stored
        /// data.
        /// </summary>
        [ProtoIgnore]
        public override ContainerType Type => ContainerType.Vms;


        /// <summary>
        /// When Template is null or not a VmsTemplate, the shared DefaultVmsTemplate is returned,
        /// so callers get a template even for a device with none set.
        /// </summary>
        [ProtoIgnore]
        public VmsTemplate VmsTemplate => (Template as VmsTemplate) ?? VmsTemplate.DefaultVmsTemplate;


        /// <summary>
        /// This is true only when the template name starts with "SPL". A missing template or name
        /// gives false, because the null-conditional chain yields null and null == true is false.
        /// Designers, Json.NET and protobuf-net all ignore it.
        /// </summary>
        [Browsable(false)]
        [JsonIgnore]
        [ProtoIgnore]

        public bool IsSpeedWizard => Template?.Name?.StartsWith("SPL") == true;

        /// <summary>
        /// Hands the CommDevice to the base constructor. The VMS-specific members here are not read
        /// from it and keep their initial values.
        /// </summary>
        public VmsDevice(CommDevice commdevice) : base(commdevice)
        {
        }


        /// <summary>
        /// Starts from the base list of pairs and, when the new value is also a VmsDevice, adds
        /// (current, new) pairs for MultiParameters and MessageOverride. Any other type returns the
        /// base list unchanged. For example, comparing two VMS devices appends exactly two pairs
        /// after the base ones.
        /// </summary>
        public override List<KeyValuePair<IDatabaseEntity, IDatabaseEntity>> GetOneRelations(IDatabaseEntity newVal)
        {
            var ret = base.GetOneRelations(newVal);
            if (newVal is VmsDevice other)
            {
                ret.Add(new KeyValuePair<IDatabaseEntity, IDatabaseEntity>(MultiParameters, other.MultiParameters));
                ret.Add(new KeyValuePair<IDatabaseEntity, IDatabaseEntity>(MessageOverride, other.MessageOverride));
            }
            return ret;
        }
    }
}

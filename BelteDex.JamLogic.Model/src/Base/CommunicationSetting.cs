using System;
using System.Collections.Generic;
using ProtoBuf;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Containers;

namespace BelteDex.JamLogic.Model.CommunicationSettings
{
    /// <summary>
    /// Keys of the changes the communication settings raise; each raises its own name.
    /// </summary>
    public enum ChangeType
    {
        BaudRate, ComPort, CommunityName, DropAddress, FeedbackUri, InputType, IsBelteDexPlan, NbRetry,
        NetworkAddress, PasswordOffset, PhoneNumber, Port, SeedOffset, ServerId, Settings, SignAddress,
        SignGroupAddress, SocketType, SubAddress, Timeout
    }

    /// <summary>
    /// How the server reaches a device: the link (Type), the protocol flags, where its position
    /// comes from and whether it is reachable now. The ProtoInclude tags identify the subtype on
    /// the wire and must never be reused.
    /// </summary>
    [Serializable]
    [ProtoContract]
    [ProtoInclude(100, typeof(GlobalCommunicationSetting))]
    [ProtoInclude(101, typeof(NullCommunicationSetting))]
    [ProtoInclude(102, typeof(ReadOnlyServerIdCommunicationSetting))]
    [ProtoInclude(103, typeof(UriCommunicationSetting))]
    [ProtoInclude(104, typeof(WeatherStationCommunicationSetting))]
    public abstract class CommunicationSetting : NotifyingObject, IDatabaseEntity
    {
        private int id;
        private ProtocolTypes typeOfProtocol;
        private GpsSourceTypes gpsSourceType;
        private ConnectivityType connectivity;

        [ProtoMember(1)]
        public int Id
        {
            get => id;
            set { if (id == value) return; id = value; RaisePropertyChanged(); }
        }

        [ProtoMember(2)]
        public ProtocolTypes TypeOfProtocol
        {
            get => typeOfProtocol;
            set { if (typeOfProtocol == value) return; typeOfProtocol = value; RaisePropertyChanged(); }
        }

        [ProtoMember(3)]
        public GpsSourceTypes GpsSourceType
        {
            get => gpsSourceType;
            set { if (gpsSourceType == value) return; gpsSourceType = value; RaisePropertyChanged(); }
        }

        [ProtoMember(4)]
        public ConnectivityType Connectivity
        {
            get => connectivity;
            set { if (connectivity == value) return; connectivity = value; RaisePropertyChanged(); }
        }

        /// <summary>
        /// The modem the device is reached through; Unset (0) when it has none.
        /// </summary>
        [ProtoMember(5)]
        public ModemTypes ModemType { get; set; }

        [ProtoIgnore]
        public abstract CommunicationType Type { get; }

        /// <summary>
        /// Whether the address lies in the company's own IP plan; only network links can.
        /// </summary>
        [ProtoIgnore]
        public virtual bool IsBelteDexPlan => false;

        /// <summary>
        /// The host the server connects to for dev; a setting without a network host has none.
        /// </summary>
        public virtual string GetNetworkHostAddress(Device dev) => null;

        public virtual List<KeyValuePair<IDatabaseEntity, IDatabaseEntity>> GetOneRelations(IDatabaseEntity newVal)
        {
            return new List<KeyValuePair<IDatabaseEntity, IDatabaseEntity>>();
        }

        public virtual List<KeyValuePair<object, object>> GetManyRelations(IDatabaseEntity newVal)
        {
            return new List<KeyValuePair<object, object>>();
        }
    }
}

/*
 * Describes a network endpoint by address, port and socket type on top of the shared global
 * settings. It is also the serialized base for the Rta and network-serial subtypes, under tags
 * 7000 and 7001. IsBelteDexPlan is not stored but is recomputed from NetworkAddress through
 * Network.IsBelteDexPlan on each read. That is why the address setter raises two notifications.
 */
using ProtoBuf;

using System;

using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Containers;
using BelteDex.Utilities;

namespace BelteDex.JamLogic.Model.CommunicationSettings
{
    using static ChangeType;

    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    [ProtoInclude(7000, typeof(RtaCommunicationSetting))]
    [ProtoInclude(7001, typeof(NetworkSerialCommunicationSetting))]
    public class NetworkCommunicationSetting
        : GlobalCommunicationSetting
    {
        private string _networkAddress;
        private int _port;
        private SocketType _socketType;

        /// <summary>
        /// Returns the configured address without looking at dev, so every device using this
        /// setting resolves to the same host.
        /// </summary>
        public override string GetNetworkHostAddress(Device dev)
            => NetworkAddress;

        [ProtoIgnore]
        public override CommunicationType Type => CommunicationType.Network;

        public string NetworkAddress
        {
            get => _networkAddress;
            set
            {
                if (string.Equals(_networkAddress, value, StringComparison.Ordinal))
                    return;
                _networkAddress = value;
                // IsBelteDexPlan is derived from NetworkAddress, so its notification must be
                // raised whenever the address changes.
                RaisePropertyChanged(ChangeType.IsBelteDexPlan);
                RaisePropertyChanged(ChangeType.NetworkAddress);
            }
        }

        public int Port
        {
            get => _port;
            set
            {
                if (_port == value)
                    return;
                _port = value;
                RaisePropertyChanged(ChangeType.Port);
            }
        }

        public SocketType SocketType
        {
            get => _socketType;
            set
            {
                if (_socketType == value)
                    return;
                _socketType = value;
                RaisePropertyChanged(ChangeType.SocketType);
            }
        }

        /// <summary>
        /// ProtoIgnore keeps this derived flag out of the stream, and after deserialization it
        /// follows whatever NetworkAddress was restored.
        /// </summary>
        [ProtoIgnore]
        public override bool IsBelteDexPlan => Network.IsBelteDexPlan(NetworkAddress);
    }
}

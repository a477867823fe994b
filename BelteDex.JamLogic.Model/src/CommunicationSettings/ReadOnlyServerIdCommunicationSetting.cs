/*
 * Abstract base holding a server id, network address and port, with protobuf tag 6000 registering
 * the JanusMod subtype. The setters compare strings ordinally and numbers by value, raising the
 * matching change only when the value really changes. Unlike the network setting, changing
 * NetworkAddress here raises only NetworkAddress, because this class derives nothing from it.
 */
using ProtoBuf;

using System;

namespace BelteDex.JamLogic.Model.CommunicationSettings
{
    using static ChangeType;

    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    [ProtoInclude(6000, typeof(JanusModCommunicationSetting))]
    public abstract class ReadOnlyServerIdCommunicationSetting : CommunicationSetting
    {
        private string _serverId;
        private string _networkAddress;
        private int _port;

        public string ServerId
        {
            get => _serverId;
            set
            {
                if (string.Equals(_serverId, value, StringComparison.Ordinal))
                    return;
                _serverId = value;
                RaisePropertyChanged(ChangeType.ServerId);
            }
        }

        public string NetworkAddress
        {
            get => _networkAddress;
            set
            {
                if (string.Equals(_networkAddress, value, StringComparison.Ordinal))
                    return;
                _networkAddress = value;
                RaisePropertyChanged(ChangeType.NetworkAddress);
            }
        }

        /// <summary>
        /// Stored as an int with no range check, so any value, including zero or a negative one, is
        /// accepted and notified.
        /// </summary>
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
    }
}

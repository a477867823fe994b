/*
 * Abstract base holding the timeout, retry count, community name and sub-address shared by serial,
 * network and server-id settings. Each setter returns early when the new value equals the stored
 * one, so a change notification is raised only for a real change. ProtoInclude tags 3000 to 3002
 * let protobuf-net write and read the concrete subtype, so renumbering them would stop previously
 * stored data from reading back as the right class.
 */
using ProtoBuf;

using System;

using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.Model.CommunicationSettings
{
    using static ChangeType;

    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    [ProtoInclude(3000, typeof(SerialCommunicationSetting))]
    [ProtoInclude(3001, typeof(NetworkCommunicationSetting))]
    [ProtoInclude(3002, typeof(ServerIdCommunicationSetting))]
    public abstract class GlobalCommunicationSetting
        : CommunicationSetting
    {
        private int _timeout;
        private byte _nbRetry;
        private string _communityName;
        private string _subAddress;

        public int Timeout
        {
            get => _timeout;
            set
            {
                if (_timeout == value)
                    return;
                _timeout = value;
                RaisePropertyChanged(ChangeType.Timeout);
            }
        }

        /// <summary>
        /// A byte, so the retry count ranges from 0 to 255.
        /// </summary>
        public byte NbRetry
        {
            get => _nbRetry;
            set
            {
                if (_nbRetry == value)
                    return;
                _nbRetry = value;
                RaisePropertyChanged(ChangeType.NbRetry);
            }
        }

        public string CommunityName
        {
            get => _communityName;
            set
            {
                // Ordinal comparison makes case count as a change, e.g. replacing "public" with
                // "Public" raises CommunityName.
                if (string.Equals(_communityName, value, StringComparison.Ordinal))
                    return;
                _communityName = value;
                RaisePropertyChanged(ChangeType.CommunityName);
            }
        }

        public string SubAddress
        {
            get => _subAddress;
            set
            {
                if (string.Equals(_subAddress, value, StringComparison.Ordinal))
                    return;
                _subAddress = value;
                RaisePropertyChanged(ChangeType.SubAddress);
            }
        }
    }
}

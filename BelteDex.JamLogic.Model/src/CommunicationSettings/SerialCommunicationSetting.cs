/*
 * Serial-port setting with COM port, baud rate and drop address. It reports its kind as Serial and
 * registers the Dialup subtype under protobuf tag 4000. Every setter returns early on an equal
 * value, comparing strings ordinally, so notifications mark real changes only.
 */
using ProtoBuf;

using System;

using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.Model.CommunicationSettings
{
    using static ChangeType;

    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    [ProtoInclude(4000, typeof(DialupCommunicationSetting))]
    public class SerialCommunicationSetting
        : GlobalCommunicationSetting
    {
        private string _comPort;
        private int _baudRate;
        private byte _dropAddress;

        [ProtoIgnore]
        public override CommunicationType Type => CommunicationType.Serial;

        public string ComPort
        {
            get => _comPort;
            set
            {
                if (string.Equals(_comPort, value, StringComparison.Ordinal))
                    return;
                _comPort = value;
                RaisePropertyChanged(ChangeType.ComPort);
            }
        }

        /// <summary>
        /// The rate is not validated, so any int, including zero or a negative value, is stored and
        /// notified.
        /// </summary>
        public int BaudRate
        {
            get => _baudRate;
            set
            {
                if (_baudRate == value)
                    return;
                _baudRate = value;
                RaisePropertyChanged(ChangeType.BaudRate);
            }
        }

        /// <summary>
        /// Shares its name and byte range with the network-serial drop address but is a separate
        /// member, because the two classes meet only at GlobalCommunicationSetting.
        /// </summary>
        public byte DropAddress
        {
            get => _dropAddress;
            set
            {
                if (_dropAddress == value)
                    return;
                _dropAddress = value;
                RaisePropertyChanged(ChangeType.DropAddress);
            }
        }
    }
}

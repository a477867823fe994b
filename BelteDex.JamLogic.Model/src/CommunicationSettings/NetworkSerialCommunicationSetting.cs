/*
 * Adds a drop address to a network setting and reports its kind as NetworkSerial. The DropAddress
 * setter notifies only on a real change, and because the value is a byte it stays within 0 to 255.
 */
using ProtoBuf;

using System;

using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.Model.CommunicationSettings
{
    using static ChangeType;

    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public sealed class NetworkSerialCommunicationSetting : NetworkCommunicationSetting
    {
        private byte _dropAddress;

        [ProtoIgnore]
        public override CommunicationType Type => CommunicationType.NetworkSerial;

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

/*
 * Extends the serial setting with a phone number and reports its kind as Dialup. The setter raises
 * PhoneNumber only on an ordinal change, so assigning the same string again, or null over null,
 * notifies nothing.
 */
using ProtoBuf;

using System;

using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.Model.CommunicationSettings
{
    using static ChangeType;

    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public sealed class DialupCommunicationSetting : SerialCommunicationSetting
    {
        private string _phoneNumber;

        [ProtoIgnore]
        public override CommunicationType Type => CommunicationType.Dialup;

        public string PhoneNumber
        {
            get => _phoneNumber;
            set
            {
                if (string.Equals(_phoneNumber, value, StringComparison.Ordinal))
                    return;
                _phoneNumber = value;
                RaisePropertyChanged(ChangeType.PhoneNumber);
            }
        }
    }
}

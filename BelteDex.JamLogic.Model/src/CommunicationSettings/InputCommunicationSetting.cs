/*
 * Adds an input type to the server-id setting and reports its kind as Input. The InputType setter
 * raises InputType only when the enum value actually changes.
 */
using ProtoBuf;

using System;

using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.Model.CommunicationSettings
{
    using static ChangeType;

    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class InputCommunicationSetting : ServerIdCommunicationSetting
    {
        private CommunicationInputType _inputType;

        [ProtoIgnore]
        public override CommunicationType Type => CommunicationType.Input;

        public CommunicationInputType InputType
        {
            get => _inputType;
            set
            {
                if (_inputType == value)
                    return;
                _inputType = value;
                RaisePropertyChanged(ChangeType.InputType);
            }
        }
    }
}

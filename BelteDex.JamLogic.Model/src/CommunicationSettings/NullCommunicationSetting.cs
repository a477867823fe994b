/*
 * Has no fields of its own and only reports its kind as Null, and that Type value is excluded from
 * serialization.
 */
using ProtoBuf;

using System;

using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.Model.CommunicationSettings
{
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class NullCommunicationSetting : CommunicationSetting
    {
        [ProtoIgnore]
        public override CommunicationType Type => CommunicationType.Null;
    }
}

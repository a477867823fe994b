/*
 * Adds nothing to its read-only server-id base except reporting its kind as JanusMod, and that
 * value is excluded from serialization.
 */
using ProtoBuf;

using System;

using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.Model.CommunicationSettings
{
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public sealed class JanusModCommunicationSetting : ReadOnlyServerIdCommunicationSetting
    {
        [ProtoIgnore]
        public override CommunicationType Type => CommunicationType.JanusMod;
    }
}

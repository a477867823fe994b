/*
 * Adds a VmsStatus to GetStatusResult and declares no constructor of its own.
 */
using System;
using ProtoBuf;

namespace BelteDex.JamLogic.Model.TaskResults
{
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class GetVmsStatusResult : GetStatusResult
    {
        public VmsStatus Status { get; set; }
    }
}

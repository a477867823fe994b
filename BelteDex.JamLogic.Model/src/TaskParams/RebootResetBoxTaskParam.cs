/*
 * Payload-free RebootResetBox request that carries only its TaskType.
 */
using System;
using ProtoBuf;
using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.Model.TaskParams
{
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class RebootResetBoxTaskParam : TaskParam
    {
        public RebootResetBoxTaskParam() { TaskType = TaskType.RebootResetBox; }
    }
}

/*
 * Payload-free RestartController request that carries only the TaskType its constructor sets.
 */
using System;
using ProtoBuf;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Containers;

namespace BelteDex.JamLogic.Model.TaskParams
{
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class RestartControllerTaskParam : TaskParam
    {
        public RestartControllerTaskParam() { TaskType = TaskType.RestartController; }
    }
}

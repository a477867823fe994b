/*
 * Payload-free request whose constructor stamps TaskType.GetAfadDetails. TaskResult registers
 * GetAfadDetailsResult under protobuf tag 125.
 */
using System;
using ProtoBuf;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Containers;

namespace BelteDex.JamLogic.Model.TaskParams
{
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class GetAfadDetailsTaskParam : TaskParam
    {
        public GetAfadDetailsTaskParam()
        {
            TaskType = TaskType.GetAfadDetails;
        }
    }
}

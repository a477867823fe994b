/*
 * Payload-free request whose constructor stamps TaskType.GetSetupSmtp. TaskResult registers
 * GetSmtpSetupResult under protobuf tag 115.
 */
using System;
using ProtoBuf;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Containers;

namespace BelteDex.JamLogic.Model.TaskParams
{
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class GetSmtpSetupTaskParam : TaskParam
    {
        public GetSmtpSetupTaskParam()
        {
            TaskType = TaskType.GetSetupSmtp;
        }
    }
}

/*
 * Carries a System.Guid for a GetRemotePushServiceSetup task. TaskResult registers
 * GetRemotePushServiceResult under protobuf tag 122.
 */
using System;
using ProtoBuf;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Containers;

namespace BelteDex.JamLogic.Model.TaskParams
{
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class GetRemotePushServiceTaskParam : TaskParam
    {
        public GetRemotePushServiceTaskParam()
        {
            TaskType = TaskType.GetRemotePushServiceSetup;
        }

        public Guid Guid { get; set; }
    }
}

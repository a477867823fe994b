/*
 * Result of a SetRemotePushService task that carries a System.Guid. TaskResult registers it under
 * protobuf tag 121, and GetRemotePushServiceTaskParam carries the same kind of Guid in its
 * request.
 */
using System;
using ProtoBuf;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Containers;
using BelteDex.JamLogic.Model.CorbaWebAuthService.DAO;
using BelteDex.JamLogic.Model.Properties;
using BelteDex.JamLogic.Model.TaskParams;

namespace BelteDex.JamLogic.Model.TaskResults
{
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class SetRemotePushServiceResult : TaskResult
    {
        public SetRemotePushServiceResult()
        {
            TaskType = TaskType.SetRemotePushService;
        }

        public Guid Guid { get; set; }
    }
}

/*
 * Payload-free GetEventLogConfigs request. TaskResult registers GetEventLogConfigsResult under
 * protobuf tag 107.
 */
using System;
using ProtoBuf;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Containers;

namespace BelteDex.JamLogic.Model.TaskParams
{
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class GetEventLogConfigsTaskParam : TaskParam
    {
        public GetEventLogConfigsTaskParam()
        {
            TaskType = TaskType.GetEventLogConfigs;
        }
    }
}

/*
 * Payload-free GetBrightness request. TaskResult registers GetBrightnessResult under protobuf tag
 * 102.
 */
using System;
using ProtoBuf;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Containers;

namespace BelteDex.JamLogic.Model.TaskParams
{
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class GetBrightnessTaskParam : TaskParam
    {
        public GetBrightnessTaskParam() { TaskType = TaskType.GetBrightness; }
    }
}

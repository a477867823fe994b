/*
 * Carries one TrafficLightPhasePlan for a SendPhasePlan task, as implicit protobuf field 1.
 */
using System;
using ProtoBuf;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Containers;

namespace BelteDex.JamLogic.Model.TaskParams
{
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class SendPhasePlanTaskParam : TaskParam
    {
        public SendPhasePlanTaskParam() { TaskType = TaskType.SendPhasePlan; }

        public TrafficLightPhasePlan PhasePlan { get; set; }
    }
}

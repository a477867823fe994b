/*
 * Carries one TrafficLightSchedule for a SendTrafficLightSchedule task. Schedule is its only
 * payload, as implicit field 1.
 */
using System;
using ProtoBuf;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Containers;

namespace BelteDex.JamLogic.Model.TaskParams
{
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class SendTrafficLightScheduleTaskParam : TaskParam
    {
        public SendTrafficLightScheduleTaskParam() { TaskType = TaskType.SendTrafficLightSchedule; }

        public TrafficLightSchedule Schedule { get; set; }
    }
}

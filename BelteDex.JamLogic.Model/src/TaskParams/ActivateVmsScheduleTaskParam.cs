/*
 * Carries a VmsSchedule for an ActivateVmsSchedule task. Schedule is its only payload and goes on
 * the wire as implicit protobuf field 1.
 */
using System;
using ProtoBuf;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Containers;

namespace BelteDex.JamLogic.Model.TaskParams
{
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class ActivateVmsScheduleTaskParam : TaskParam
    {
        public ActivateVmsScheduleTaskParam() { TaskType = TaskType.ActivateVmsSchedule; }

        public VmsSchedule Schedule { get; set; }
    }
}

/*
 * Carries a TldPhasePlan, an int Slot and an Activate flag for a SendTld2014PhasePlan task.
 * Implicit numbering gives Activate 1, PhasePlan 2 and Slot 3.
 */
using System;
using ProtoBuf;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Containers;

namespace BelteDex.JamLogic.Model.TaskParams
{
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class SendTld2014PhasePlanParam : TaskParam
    {
        public SendTld2014PhasePlanParam() { TaskType = TaskType.SendTld2014PhasePlan; }

        public int Slot { get; set; }

        public TldPhasePlan PhasePlan { get; set; }

        public bool Activate { get; set; }
    }
}

using System;
using ProtoBuf;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.TaskParams;

namespace BelteDex.JamLogic.Model.Scheduling
{
    /// <summary>
    /// Activates a traffic-light or TLD phase plan at the step's time.
    /// </summary>
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class ActivatePhasePlanDayPlanAction : DayPlanAction
    {
        public int? PhasePlanId { get; set; }
    }

    /// <summary>
    /// Displays a message at the step's time.
    /// </summary>
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class ActivateMessageDayPlanAction : DayPlanAction
    {
        public int? MessageId { get; set; }
    }

    /// <summary>
    /// Launches a device task at the step's time.
    /// </summary>
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class ActivateTaskDayPlanAction : DayPlanAction
    {
        public TaskType TaskType { get; set; }
        public TaskParam TaskParam { get; set; }
    }
}

using System;
using ProtoBuf;

namespace BelteDex.JamLogic.Model.Scheduling
{
    /// <summary>
    /// One step of a schedule's day plan. The ProtoInclude tags identify the subtype on the wire
    /// and must never be reused.
    /// </summary>
    [Serializable]
    [ProtoContract]
    [ProtoInclude(100, typeof(ServiceBusCommandDayPlanAction))]
    [ProtoInclude(101, typeof(ActivatePhasePlanDayPlanAction))]
    [ProtoInclude(102, typeof(ActivateMessageDayPlanAction))]
    [ProtoInclude(103, typeof(ActivateTaskDayPlanAction))]
    public abstract class DayPlanAction : NotifyingObject
    {
        /// <summary>
        /// Start of the step in seconds since midnight.
        /// </summary>
        [ProtoMember(1)]
        public uint? Time { get; set; }

        [ProtoMember(2)]
        public Constants.DayPlanActionType Type { get; set; }
    }
}

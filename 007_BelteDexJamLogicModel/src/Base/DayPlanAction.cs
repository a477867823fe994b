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
    public abstract class DayPlanAction : NotifyingObject
    {
    }
}

using System;
using System.Collections.Generic;
using ProtoBuf;

namespace BelteDex.JamLogic.Model.Scheduling
{
    /// <summary>
    /// A condition of a schedule: the day plan steps that apply from StartDate on. Conditions are
    /// taken in Order.
    /// </summary>
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class ScheduleCondition
    {
        public int Order { get; set; }
        public DateTime StartDate { get; set; }
        public List<DayPlanAction> Actions { get; set; } = new List<DayPlanAction>();

        /// <summary>
        /// True when the condition applies on the given day, that is on or after its start date.
        /// </summary>
        public bool Verify(DateTime date)
        {
            return date.Date >= StartDate.Date;
        }
    }
}
